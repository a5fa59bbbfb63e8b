// Stand-in for the game's server, which is not part of this project. It runs the project's own
// server-side code (HeadlessEngineProvider, SharedGame with MapGenerator, NetworkManagerServer,
// the player, enemy and chat components) and answers the client's authenticate, send_message and
// RequestPlayerList messages. Start it from its output folder: GameServer [port], default 12537.
using VikingEngine;

namespace GameServer
{
    static class Program
    {
        static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 12537;
            Engine.SetEngineProvider(new HeadlessEngineProvider(60));
            Engine.LetTheFunBegin(new ServerGame(port));
        }
    }
}
