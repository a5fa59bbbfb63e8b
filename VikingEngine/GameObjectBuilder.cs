namespace VikingEngine
{
    /// <summary>
    /// Makes a ready GameObject; scenes and the network server instantiate through builders.
    /// </summary>
    public abstract class GameObjectBuilder
    {
        public abstract GameObject Build();
    }
}
