using System.Collections.Generic;

namespace VikingEngine
{
    /// <summary>
    /// A game: its scenes, the active one, and the hooks the engine calls at start and close.
    /// </summary>
    public class VikingGame
    {
        private readonly List<Scene> scenes = new List<Scene>();
        private Scene activeScene;

        public VikingGame() { }

        public IEnumerable<Scene> Scenes => scenes.ToArray();

        /// <summary>
        /// Makes the scene the one updated and drawn, adding it to Scenes if it is new.
        /// </summary>
        public void SetActiveScene(Scene scene)
        {
            if (!scenes.Contains(scene)) scenes.Add(scene);
            activeScene = scene;
        }

        public Scene GetActiveScene() => activeScene;

        public virtual void OnStart() { }
        public virtual void OnClosing() { }
    }
}
