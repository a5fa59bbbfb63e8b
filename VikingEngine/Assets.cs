// The namespace the UI files import for their assets; textures and fonts are loaded by name
// through the EngineProvider.
namespace VikingEngine.Assets { }
