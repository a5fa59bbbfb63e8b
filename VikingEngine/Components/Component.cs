using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace VikingEngine
{
    /// <summary>
    /// A piece of behaviour on a GameObject. The scene calls Start once, before the first Update,
    /// and Update every frame while the component is enabled and its object active.
    /// </summary>
    public class Component
    {
        // Set through reflection by GameObject.AddComponent.
        private GameObject _gameObject;
        public GameObject GameObject => _gameObject;
        public bool Enabled { get; set; } = true;

        /// <summary>
        /// Components that may not be removed from the object while this one is on it.
        /// </summary>
        public virtual IEnumerable<Component> RequiredComponents => Enumerable.Empty<Component>();

        internal bool started;
        private readonly List<IEnumerator> coroutines = new List<IEnumerator>();

        public Component() { }

        public virtual void Start() { }
        public virtual void Update() { }
        public virtual void BeforeRemoved() { }

        /// <summary>
        /// Runs the routine up to its first yield now, then resumes it each frame once what it
        /// yielded (WaitSeconds, WaitUntil, WaitOneFrame, or anything else for one frame) is over.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext()) coroutines.Add(routine);
        }

        internal void UpdateCoroutines()
        {
            foreach (var routine in coroutines.ToArray())
            {
                if (routine.Current is Wait wait && !wait.Over()) continue;
                if (!routine.MoveNext()) coroutines.Remove(routine);
            }
        }
    }
}
