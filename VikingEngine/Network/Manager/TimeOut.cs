/*
 * Runs a background thread that wakes every 5 seconds and, through the manager, cleans up each
 * connection whose last message is more than 13 seconds old. A silent client is therefore dropped
 * roughly 13 to 18 seconds after its last datagram. Stop clears the loop flag and aborts the
 * thread, logging any exception.
 */
using System;
using System.Threading;

namespace VikingEngine.Network.Manager
{
    class TimeOut
    {
        NetworkManager manager;
        Thread thread;
        double timeoutTime = 13;

        bool timeouting = false;

        public TimeOut(NetworkManager manager)
        {
            this.manager = manager;
            this.thread = Engine.NewSafeThread(TimeOutThread);

            timeouting = true;
            thread.Start();
        }

        public void Stop()
        {
            timeouting = false;

            try
            {
                thread.Abort();
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
        }

        private void TimeOutThread()
        {
            while (timeouting)
            {
                Thread.Sleep(5000);

                foreach (var c in manager.Connections)
                {
                    if (c == null) continue;

                    // For example, a last message 14 seconds before a check gives 14 > 13, so that
                    // client is cleaned up.
                    if ((DateTime.Now - c.lastMessageTime).TotalSeconds > timeoutTime)
                    {
                        manager.CleanupDisconnectedClient("Timed out.", c.id);
                    }
                }
            }
        }
    }
}
