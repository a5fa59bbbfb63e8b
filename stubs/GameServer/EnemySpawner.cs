// Stand-in for the game's server (see Program.cs): keeps every enemy zone filled.
using GameShared;
using VikingEngine;
using VikingEngine.Network.Manager;

namespace GameServer
{
    /// <summary>
    /// Fills each zone of the map up to its MaxEnemiesInZone; an enemy that dies leaves its zone
    /// and is replaced on the next frame.
    /// </summary>
    class EnemySpawner : Component
    {
        private readonly NetworkManagerServer net;

        public EnemySpawner(NetworkManagerServer net)
        {
            this.net = net;
        }

        public override void Update()
        {
            foreach (var zone in MapGenerator.GetZones())
                while (zone.EnemiesInZone() < zone.MaxEnemiesInZone())
                    net.Instantiate(new Builders.EnemyBuilder(zone), GameObject.Scene, System.Guid.Empty);
        }
    }
}
