// Stand-in for Unity's player loop and scene loading: what the engine does on its own, started
// here by host calls. Not part of Unity's API.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        private static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        private static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        public static IReadOnlyList<GameObject> Objects
        {
            get { return objects; }
        }

        public static bool QuitRequested { get; internal set; }

        // Starts afresh: no objects, no scenes, time 0, no keys held.
        public static void Reset()
        {
            objects.Clear();
            scenes.Clear();
            touching.Clear();
            Time.time = 0;
            Time.deltaTime = 0;
            Input.held.Clear();
            Input.down.Clear();
            Random.source = new System.Random();
            QuitRequested = false;
        }

        public static void AddScene(string name, Action build)
        {
            scenes[name] = build;
        }

        public static void HoldKey(KeyCode key)
        {
            if (Input.held.Add(key))
            {
                Input.down.Add(key);
            }
        }

        public static void ReleaseKey(KeyCode key)
        {
            Input.held.Remove(key);
        }

        /// <summary>
        /// This stub unloads and builds the new scene at once, inside the calling code, unlike
        /// Unity, which completes a LoadScene call on the next frame.
        /// </summary>
        internal static void LoadScene(string name)
        {
            List<GameObject> unloaded = objects.Where(go => !Root(go).keptOnLoad).ToList();
            foreach (MonoBehaviour behaviour in unloaded.SelectMany(go => go.GetComponents<MonoBehaviour>()))
            {
                behaviour.Call("OnDestroy");
            }
            objects.RemoveAll(unloaded.Contains);
            touching.Clear();
            scenes[name]();
        }

        public static void RunFrame(float seconds)
        {
            Time.deltaTime = seconds;
            Time.time += seconds;

            List<MonoBehaviour> unstarted;
            while ((unstarted = Running().Where(behaviour => !behaviour.started).ToList()).Count > 0)
            {
                foreach (MonoBehaviour behaviour in unstarted)
                {
                    behaviour.started = true;
                    behaviour.Call("Start");
                }
            }

            foreach (MonoBehaviour behaviour in Running())
            {
                if (behaviour.started && behaviour.enabled && behaviour.gameObject.activeInHierarchy)
                {
                    behaviour.Call("Update");
                }
            }

            Touch();
            Input.down.Clear();
        }

        private static List<MonoBehaviour> Running()
        {
            return objects.Where(go => go.activeInHierarchy)
                .SelectMany(go => go.GetComponents<MonoBehaviour>())
                .Where(behaviour => behaviour.enabled)
                .ToList();
        }

        // Calls OnTriggerEnter2D on both objects when two colliders begin to overlap.
        private static void Touch()
        {
            // Any two enabled colliders that overlap count here, unlike Unity, which sends trigger
            // messages only when a collider is a trigger and one side has a Rigidbody2D. The check
            // also runs after Update, not in Unity's physics step.
            List<Collider2D> colliders = objects.Where(go => go.activeInHierarchy)
                .SelectMany(go => go.GetComponents<Collider2D>())
                .Where(collider => collider.enabled)
                .ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    if (colliders[i].Overlaps(colliders[j]))
                    {
                        now.Add((colliders[i], colliders[j]));
                    }
                }
            }
            foreach ((Collider2D a, Collider2D b) in now.Where(pair => !touching.Contains(pair)).ToList())
            {
                Enter(a, b);
                Enter(b, a);
            }
            touching = now;
        }

        private static void Enter(Collider2D self, Collider2D other)
        {
            foreach (MonoBehaviour behaviour in self.gameObject.GetComponents<MonoBehaviour>())
            {
                behaviour.Call("OnTriggerEnter2D", other);
            }
        }

        private static GameObject Root(GameObject go)
        {
            return go.transform.parent == null ? go : Root(go.transform.parent.gameObject);
        }
    }
}
