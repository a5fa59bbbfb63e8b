/*
 * Represents a scene entity that owns a list of lowercase tags and a list of components, starting
 * with one Transform that can never be removed. Components learn their owner through reflection
 * writing Component's private _gameObject field. Removal refuses any component another component
 * lists in RequiredComponents.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace VikingEngine
{
    public class GameObject
    {
        private Guid _id = Guid.NewGuid();
        public Guid ID { get => _id; }
        private Scene _scene;
        public Scene Scene => _scene;
        public string Name { get; set; }
        public bool Active { get; set; }
        private List<string> tags;
        /// <summary>
        /// Returns a copy, so changing the array leaves the stored tags untouched.
        /// </summary>
        public string[] Tags => tags.ToArray();
        /// <summary>
        /// Looks up the first Transform on every access instead of caching it.
        /// </summary>
        public Transform Transform { get => GetComponent<Transform>(); }
        private List<Component> components;
        public Component[] AllComponents => components.ToArray();

        public GameObject()
        {
            Name = "";
            Active = true;
            tags = new List<string>();
            components = new List<Component>();
            AddComponent(new Transform());
        }
        public void AddTag(string tag)
        {
            // HasTag also lowercases, so "Enemy" is skipped when "enemy" is already stored.
            if (HasTag(tag)) return;
            tags.Add(tag.ToLower());
        }
        public bool HasTag(params string[] searchTags) => searchTags.Any(tag => tags.Contains(tag.ToLower()));
        public void RemoveTag(string tag) => tags.Remove(tag.ToLower());
        public T AddComponent<T>(T component) where T : Component
        {
            // Checks only the static type T; the constructor has already added one Transform.
            if (typeof(T) == typeof(Transform) && GetComponent<Transform>() != null) throw new Exception("You can't add more than one Transform.");
            if (components.Contains(component)) return component;

            // If Component has no such field, GetField returns null and SetValue throws.
            var field = typeof(Component).GetField("_gameObject", BindingFlags.NonPublic | BindingFlags.Instance);
            field.SetValue(component, this);

            components.Add(component);
            return component;
        }
        public T[] GetComponents<T>() where T : Component => components.Where(c => c is T).Select(c => c as T).ToArray();
        public T GetComponent<T>() where T : Component => GetComponents<T>().FirstOrDefault();
        public void RemoveComponent(Component componentToRemove)
        {
            if (componentToRemove.GetType() == typeof(Transform)) throw new Exception("A Transform component can not be removed.");
            foreach (var c in components)
            {
                // The if below is the inner loop's only body; a match with the requested component
                // raises the error.
                foreach (var r in c.RequiredComponents)

                    if (r == componentToRemove)
                    {
                        throw new Exception($"You can not remove {r.GetType().Name} it is required by {c.GetType().Name}");
                    }
            }
            components.Remove(componentToRemove);
        }
    }
}
