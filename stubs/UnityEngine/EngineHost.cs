// HOST-ONLY: stands in for the engine's own running of the game (scenes, prefabs, resources, frames, keys, screen).
// The game's scripts never call this; the example and the tests do, in the engine's place.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class EngineHost
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static int deferring, frame;
        internal static double clock, levelLoadedAt;
        static readonly Dictionary<int, Action> _scenes = new Dictionary<int, Action>();
        static readonly List<(double at, Action action, Object owner)> _timers = new List<(double, Action, Object)>();
        static (int index, AsyncOperation op)? _pendingScene;

        public static string ResourcesFolder { get; set; } = Path.Combine(AppContext.BaseDirectory, "Resources");
        public static IEnumerable<GameObject> SceneObjects => objects.Where(o => !o.prefab).ToArray();

        public static void Reset()
        {
            foreach (var go in objects.ToArray()) Object.Destroy(go);
            Lifecycle.coroutines.Clear();
            _timers.Clear();
            _scenes.Clear();
            _pendingScene = null;
            Resources.Forget();
            Social.Forget();
            clock = levelLoadedAt = frame = deferring = 0;
            Time.deltaTime = 0;
            Input.Release();
            SetScreen(1280, 720);
            Application.quitRequested = false;
        }

        public static void RegisterScene(int index, Action build) => _scenes[index] = build;

        public static void LoadScene(int index)
        {
            foreach (var go in objects.Where(o => !o.prefab && !o.transform.root.gameObject.kept).ToArray()) Object.Destroy(go);
            levelLoadedAt = clock;
            Build(_scenes[index]);
        }

        internal static void RequestScene(int index, AsyncOperation op) => _pendingScene = (index, op);

        public static void Build(Action build)
        {
            deferring++;
            try { build(); }
            finally { deferring--; }
            if (deferring == 0) Lifecycle.WakeAll(objects);
        }

        public static void MarkPrefab(GameObject root)
        {
            root.prefab = true;
            foreach (var child in root.transform.children) MarkPrefab(child.gameObject);
        }

        public static void RegisterResource(string path, Object obj) => Resources.Register(path, obj);

        public static void Step(float deltaTime = 1f / 60f)
        {
            Time.deltaTime = deltaTime;
            clock += deltaTime;
            frame++;
            if (_pendingScene is (int index, AsyncOperation op))
            {
                // An asynchronous load here reaches 0.9 and, if activation is allowed, finishes
                // within this one Step, while Unity spreads the load over frames.
                op.progress = 0.9f;
                if (op.allowSceneActivation)
                {
                    _pendingScene = null;
                    LoadScene(index);
                    op.progress = 1;
                    op.isDone = true;
                }
            }
            var running = objects.Where(o => !o.prefab).SelectMany(o => o.components.OfType<Behaviour>().Where(b => b.live)).ToArray();
            foreach (var b in running.Where(b => !b.started))
                if (b.live)
                {
                    b.started = true;
                    // A Start that yields runs as a coroutine, as the engine runs it.
                    if (Lifecycle.Call(b, "Start") is System.Collections.IEnumerator routine) ((MonoBehaviour)b).StartCoroutine(routine);
                }
            foreach (var b in running)
                if (b.live && b.started) Lifecycle.Call(b, "Update");
            foreach (var t in _timers.ToArray())
                if (t.at <= clock && _timers.Remove(t)) t.action();
            Lifecycle.Tick();
            Input.Release();
        }

        public static void Run(float seconds, float deltaTime = 1f / 60f)
        {
            for (int i = (int)Math.Ceiling(seconds / deltaTime - 1e-4); i > 0; i--) Step(deltaTime);
        }

        public static void PressKey(KeyCode key) => Input.Press(key);

        public static void SetScreen(int width, int height)
        {
            Screen.width = width;
            Screen.height = height;
        }

        internal static void Later(float delay, Action action, Object owner) => _timers.Add((clock + delay, action, owner));
        internal static void CancelLater(Object owner) => _timers.RemoveAll(t => t.owner == (object)owner);
    }
}
