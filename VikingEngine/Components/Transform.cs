namespace VikingEngine
{
    /// <summary>
    /// Where an object is: Position is the centre of the object, Size its extent (a tile is 1x1),
    /// Rotation in degrees.
    /// </summary>
    public class Transform : Component
    {
        public Vector2 Position { get; set; } = Vector2.Zero;
        public Vector2 Size { get; set; } = Vector2.One;
        public float Rotation { get; set; }
    }
}
