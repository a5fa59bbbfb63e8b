/*
 * Entry point: sets the engine provider first, so ClientGame is constructed with it already in
 * place.
 */
using VikingEngine;
using VikingEngine.MonoGame;

namespace Client
{
	class Program
	{
		static void Main(string[] args)
		{
			Engine.SetEngineProvider(VikingEngineGame.EngineProvider);
			Engine.LetTheFunBegin(new ClientGame());
		}
	}
}
