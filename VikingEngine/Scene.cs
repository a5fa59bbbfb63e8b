using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using VikingEngine.UI;
using VikingEngine.UI.Elements;

namespace VikingEngine
{
    /// <summary>
    /// A set of GameObjects and root UI elements. The engine updates and draws the active scene.
    /// </summary>
    public class Scene
    {
        public string name;
        /// <summary>
        /// Side of the square buckets objects are sorted into by position, for the overlap and
        /// distance queries; 0 keeps every object in one bucket.
        /// </summary>
        public int ChunkSize { get; set; }

        private readonly List<GameObject> gameObjects = new List<GameObject>();
        private readonly List<UIBase> uiElements = new List<UIBase>();
        private Dictionary<(int, int), List<GameObject>> chunks;

        public Scene(string name)
        {
            this.name = name;
        }

        /// <summary>
        /// A copy, so objects may be added or removed while iterating it.
        /// </summary>
        public GameObject[] GameObjects { get { lock (gameObjects) return gameObjects.ToArray(); } }

        public void AddGameObject(GameObject gameObject)
        {
            gameObject.Scene?.RemoveGameObject(gameObject);
            SetScene(typeof(GameObject), gameObject, this);
            lock (gameObjects) gameObjects.Add(gameObject);
            chunks = null;
        }

        public GameObject AddGameObject(GameObjectBuilder builder)
        {
            var gameObject = builder.Build();
            AddGameObject(gameObject);
            return gameObject;
        }

        /// <summary>
        /// Runs BeforeRemoved on every component, then takes the object out of the scene.
        /// </summary>
        public void RemoveGameObject(GameObject gameObject)
        {
            if (gameObject.Scene != this) return;
            foreach (var component in gameObject.AllComponents) component.BeforeRemoved();
            lock (gameObjects) gameObjects.Remove(gameObject);
            SetScene(typeof(GameObject), gameObject, null);
            chunks = null;
        }

        public void AddUIElement(UIBase element)
        {
            if (element == null) return;
            element.Parent?.RemoveChild(element);
            SetScene(typeof(UIBase), element, this);
            lock (uiElements) if (!uiElements.Contains(element)) uiElements.Add(element);
            UIHierarchyChanged();
        }

        public void RemoveUIElement(UIBase element)
        {
            if (element == null) return;
            bool removed;
            lock (uiElements) removed = uiElements.Remove(element);
            if (!removed) return;
            SetScene(typeof(UIBase), element, null);
            UIHierarchyChanged();
        }

        private UIBase[] UIElements { get { lock (uiElements) return uiElements.ToArray(); } }

        /// <summary>
        /// Gives every UI element its FamilyIndex, so that LayerDepth grows with the layer (A
        /// lowest) and, within a layer, with tree order (children over their parents).
        /// </summary>
        public void UIHierarchyChanged()
        {
            var ordered = new List<(UIBase.UILayer layer, UIBase element)>();
            void Collect(UIBase element, UIBase.UILayer inherited)
            {
                var layer = element.Layer == UIBase.UILayer.Inherit ? inherited : element.Layer;
                ordered.Add((layer, element));
                foreach (var child in element.Children) Collect(child, layer);
            }
            foreach (var root in UIElements) Collect(root, UIBase.UILayer.A);

            var sorted = ordered.Select((e, i) => (e.layer, e.element, i)).OrderBy(e => e.layer).ThenBy(e => e.i).ToArray();
            for (int i = 0; i < sorted.Length; i++)
            {
                sorted[i].element.FamilyIndex = i + 1;
                sorted[i].element.HighestFamilyIndex = sorted.Length;
            }
        }

        public GameObject FindObjectById(Guid id) => GameObjects.FirstOrDefault(g => g.ID == id);

        /// <summary>
        /// Objects holding the tag, ignoring case, active or not.
        /// </summary>
        public GameObject[] FindObjectsByTag(string tag) => GameObjects.Where(g => g.HasTag(tag)).ToArray();

        /// <summary>
        /// Objects, active or not, whose position lies within distance of the transform's and
        /// that hold one of the tags (any object when no tag is given).
        /// </summary>
        public GameObject[] FindGameObjectsWithinDistance(Transform transform, float distance, params string[] tags)
        {
            Vector2 center = transform.Position;
            return Near(center, Vector2.One * distance)
                .Where(g => (tags.Length == 0 || g.HasTag(tags)) && Vector2.DistanceSqr(g.Transform.Position, center) <= distance * distance)
                .ToArray();
        }

        /// <summary>
        /// Objects, active or not, whose position lies within extent of pos on both axes.
        /// </summary>
        public GameObject[] FindGameObjectsWithinDistance(Vector2 pos, Vector2 extent)
        {
            return Near(pos, extent)
                .Where(g => Math.Abs(g.Transform.Position.X - pos.X) <= extent.X && Math.Abs(g.Transform.Position.Y - pos.Y) <= extent.Y)
                .ToArray();
        }

        /// <summary>
        /// Enabled colliders of active objects in the buckets around center.
        /// </summary>
        internal IEnumerable<Collider> CollidersNear(Vector2 center, Vector2 extent)
        {
            return Near(center, extent).Where(g => g.Active).SelectMany(g => g.GetComponents<Collider>()).Where(c => c.Enabled);
        }

        /// <summary>
        /// The objects in the buckets that the box center ± extent touches, plus one bucket around
        /// it for objects that moved since the buckets were filled this frame.
        /// </summary>
        private IEnumerable<GameObject> Near(Vector2 center, Vector2 extent)
        {
            if (ChunkSize <= 0) return GameObjects;
            var buckets = chunks ?? FillChunks();
            var (minX, minY) = ChunkOf(center - extent);
            var (maxX, maxY) = ChunkOf(center + extent);
            var found = new List<GameObject>();
            for (int x = minX - 1; x <= maxX + 1; x++)
                for (int y = minY - 1; y <= maxY + 1; y++)
                    if (buckets.TryGetValue((x, y), out var list)) found.AddRange(list);
            return found.Where(g => g.Scene == this);
        }

        private (int, int) ChunkOf(Vector2 position) => ((int)Math.Floor(position.X / ChunkSize), (int)Math.Floor(position.Y / ChunkSize));

        private Dictionary<(int, int), List<GameObject>> FillChunks()
        {
            var buckets = new Dictionary<(int, int), List<GameObject>>();
            if (ChunkSize > 0)
            {
                foreach (var gameObject in GameObjects)
                {
                    var key = ChunkOf(gameObject.Transform.Position);
                    if (!buckets.TryGetValue(key, out var list)) buckets[key] = list = new List<GameObject>();
                    list.Add(gameObject);
                }
            }
            chunks = buckets;
            return buckets;
        }

        /// <summary>
        /// One frame: Start (once) and Update for each enabled component of each active object,
        /// its coroutines, then the UI.
        /// </summary>
        internal void Update()
        {
            FillChunks();
            foreach (var gameObject in GameObjects)
            {
                foreach (var component in gameObject.AllComponents)
                {
                    // An earlier component may have removed or deactivated the object.
                    if (gameObject.Scene != this || !gameObject.Active) break;
                    if (!component.Enabled) continue;
                    if (!component.started)
                    {
                        component.started = true;
                        component.Start();
                    }
                    component.Update();
                    component.UpdateCoroutines();
                }
            }

            // The flag set by this UI pass is what the components read next frame.
            UISettings.MouseOverUI = false;
            foreach (var element in UIElements) if (element.Enabled) element.Update();
        }

        internal void DrawWorld(EngineProvider provider)
        {
            provider.ClearScreen(Camera.ActiveCamera?.backgroundColor ?? Color.Black);
            var renderers = GameObjects.Where(g => g.Active).SelectMany(g => g.AllComponents).Where(c => c.Enabled && c is IRenderer);
            // Lowest layer first, for providers that draw in call order.
            foreach (var component in renderers.OrderBy(c => (c as SpriteRenderer)?.Layer ?? 0)) ((IRenderer)component).Draw(provider);
        }

        internal void DrawUI(EngineProvider provider)
        {
            foreach (var element in UIElements) if (element.Enabled) element.Draw(provider);
        }

        private static void SetScene(Type type, object target, Scene scene)
        {
            type.GetField("_scene", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(target, scene);
        }
    }
}
