/*
 * Holds one remote peer's identity, address, last-message time and measured latency, and notifies
 * listeners whenever a new latency is set.
 */
using System;
using System.Collections.Generic;
using System.Net;

namespace VikingEngine.Network
{
    public class Connection
    {
        public readonly Guid id;
        public readonly IPEndPoint endpoint;
        public double Ping { get; private set; }
        /// <summary>
        /// Ping is stored in seconds, so 0.0427 s becomes 43 ms here.
        /// </summary>
        public int PingMS { get { return (int)Math.Round(Ping * 1000); } }
        public DateTime lastMessageTime;
        /// <summary>
        /// Listeners receive the latency in whole milliseconds.
        /// </summary>
        public event Action<int> OnPingUpdated;

        public List<VikingEngine.Network.Components.NetworkComponent> components = new List<VikingEngine.Network.Components.NetworkComponent>();

        public Connection(Guid id, IPEndPoint endpoint)
        {
            this.id = id;
            this.endpoint = endpoint;
            // Starts at creation, so a fresh connection's age is measured from when it was made.
            this.lastMessageTime = DateTime.Now;
        }

        public void SetPing(double ping)
        {
            Ping = ping;
            OnPingUpdated?.Invoke(PingMS);
        }
    }
}
