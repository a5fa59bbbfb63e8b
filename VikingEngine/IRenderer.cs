/*
 * Contract for objects that draw themselves through a given EngineProvider.
 */
namespace VikingEngine
{
	public interface IRenderer
	{
		void Draw(EngineProvider provider);
	}
}
