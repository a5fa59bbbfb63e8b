namespace VikingEngine
{
    /// <summary>
    /// The view of the world: Center is the world point in the middle of the screen (the camera
    /// object's position), and Height world units fill the viewport from top to bottom.
    /// </summary>
    public class Camera : Component
    {
        public static Camera ActiveCamera { get; private set; }

        public Color backgroundColor = Color.Black;
        public float Height { get; set; } = 20;

        public Vector2 Center
        {
            get => GameObject.Transform.Position;
            set => GameObject.Transform.Position = value;
        }

        public float PixelsPerUnit => Engine.Viewport.Height / Height;

        public void SetActive() => ActiveCamera = this;

        public Vector2 WorldPosToScreen(Vector2 position)
        {
            Rectangle viewport = Engine.Viewport;
            return (position - Center) * PixelsPerUnit + viewport.Position + viewport.Size / 2;
        }

        public Vector2 ScreenPosToWorld(Vector2 position)
        {
            Rectangle viewport = Engine.Viewport;
            return (position - viewport.Position - viewport.Size / 2) / PixelsPerUnit + Center;
        }
    }

    public class CameraBuilder : GameObjectBuilder
    {
        public override GameObject Build()
        {
            var gameObject = new GameObject { Name = "Camera" };
            gameObject.AddComponent(new Camera());
            return gameObject;
        }
    }
}
