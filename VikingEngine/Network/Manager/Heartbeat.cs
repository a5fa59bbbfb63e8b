/*
 * Measures round-trip latency with numbered pings. A client thread sends heartbeat_get with a
 * fresh GUID to its receivers every five seconds. The server answers with heartbeat_ack carrying
 * the same GUID and records its own time. The client computes its ping from that answer and echoes
 * the acknowledgement, so the server can compute its ping too. Pending GUIDs and their times live
 * in a concurrent map shared between the sending thread and the game loop.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading;

namespace VikingEngine.Network.Manager
{
    internal class Heartbeat
    {
        private NetworkManager manager;

        private Thread listenThread;
        // Filled on the heartbeat thread, read and emptied on the game loop.
        private ConcurrentDictionary<Guid, DateTime> heartbeats = new ConcurrentDictionary<Guid, DateTime>();
        private bool heartbeating = false;

        public Heartbeat(NetworkManager manager)
        {
            this.manager = manager;

            // Only a client runs the sending thread; a server only answers and measures.
            if (manager.Type == NetworkManager.NetworkManagerType.Client)
            {
                listenThread = Engine.NewSafeThread(HeartbeatThread);
                heartbeating = true;
                listenThread.Start();
                manager.SubscribeFunc("heartbeat_ack", HeartbeatAck);
            }
            else if (manager.Type == NetworkManager.NetworkManagerType.Server)
            {
                manager.SubscribeFunc("heartbeat_get", HeartbeatGet);
                manager.SubscribeFunc("heartbeat_ack", HeartbeatAck);
            }
        }

        public void Stop()
        {
            // Clearing the flag ends the sending loop after its current sleep, even if Abort
            // fails.
            heartbeating = false;
            try
            {
                listenThread.Abort();
            }
            catch (Exception ex) {
                Console.WriteLine(ex.Message);
            }
        }

        private void HeartbeatThread()
        {
            while (heartbeating)
            {
                Thread.Sleep(5000);
                SendHeartbeat();
            }
        }

        private void SendHeartbeat()
        {
            Guid h = Guid.NewGuid();
            // Recorded before sending, so an acknowledgement can't arrive before its entry.
            heartbeats[h] = DateTime.Now;
            manager.InvokeFunc("heartbeat_get", JsonHelper.Json.Make("guid", h), manager.Receivers);
        }

        private void HeartbeatGet(Newtonsoft.Json.Linq.JObject data, IPEndPoint endpoint, Guid sender)
        {
            (bool success, Guid guid) = JsonHelper.Json.Unmake<Guid>(data, "guid");
            if (success)
            {
                SendHeartbeatAck(guid, sender);
                heartbeats[guid] = DateTime.Now;
            }
        }

        private void SendHeartbeatAck(Guid guid, Guid sender)
        {
            manager.InvokeFunc("heartbeat_ack", JsonHelper.Json.Make("guid", guid), sender);
        }

        private void HeartbeatAck(Newtonsoft.Json.Linq.JObject data, IPEndPoint endpoint, Guid sender)
        {
            (bool success, Guid guid) = JsonHelper.Json.Unmake<Guid>(data, "guid");
            if (success)
            {
                // Unknown GUIDs are ignored, including a repeated acknowledgement for a ping
                // already measured and removed.
                if (heartbeats.ContainsKey(guid))
                {
                    DateTime past = heartbeats[guid];
                    DateTime current = DateTime.Now;
                    heartbeats.TryRemove(guid, out _);
                    double timespan = (current - past).TotalSeconds;
                    // Latency is half the round trip: an acknowledgement arriving 0.08 s after its
                    // entry gives 0.04 s, reported as 40 ms.
                    double latency = timespan / 2f;

                    Connection conn = manager.Connections.FirstOrDefault(c => c.id == sender);
                    if (conn != null)
                    {
                        conn.SetPing(latency);
                    }

                    // Only the client echoes, which ends the exchange at the server instead of
                    // bouncing back and forth.
                    if (manager.Type == NetworkManager.NetworkManagerType.Client)
                    {
                        SendHeartbeatAck(guid, sender);
                    }
                }
            }
        }
    }
}
