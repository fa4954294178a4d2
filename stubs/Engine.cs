// Stand-in for the Unity engine's player loop, which Unity runs and this machine cannot: it holds the
// loaded scene's objects and runs their frames. Not part of Unity's API: the host drives it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 0.02f;
        /// <summary>The scenes in build order, each a name and the code that builds its objects.</summary>
        public static List<(string name, Action build)> scenes = new();
        /// <summary>Every object of the loaded scene, children included, in creation order.</summary>
        public static readonly List<GameObject> objects = new();
        /// <summary>Set by Application.Quit.</summary>
        public static bool quit;
        internal static Scene active;
        internal static int pendingScene = -1;
        internal static readonly HashSet<KeyCode> keys = new();
        internal static readonly List<(float due, MonoBehaviour target, string method)> invokes = new();
        internal static readonly List<IEnumerator> coroutines = new();

        /// <summary>A key press, seen by the next frame's Update.</summary>
        public static void Press(KeyCode key) => keys.Add(key);

        /// <summary>Drops the loaded scene, builds scene index and starts its active objects.</summary>
        public static void Load(int index)
        {
            objects.Clear();
            invokes.Clear();
            coroutines.Clear();
            pendingScene = -1;
            RenderSettings.skybox = null;
            active = new Scene(index, scenes[index].name);
            scenes[index].build();
            Begin();
        }

        /// <summary>One frame: Awake and OnEnable, Start, Update, due Invokes, coroutines, then a scene load.</summary>
        public static void Frame()
        {
            Time.time += FrameTime * Time.timeScale;
            Begin();
            ForEachScript(s => s.started, s => s.Send("Update"));
            keys.Clear();
            foreach (var call in invokes.Where(c => c.due <= Time.time + 0.0001f).OrderBy(c => c.due).ToList())
            {
                invokes.Remove(call);
                call.target.Send(call.method);
            }
            foreach (var routine in coroutines.ToList())
            {
                if (!routine.MoveNext()) coroutines.Remove(routine);
            }
            if (pendingScene >= 0) Load(pendingScene);
        }

        /// <summary>Awake and OnEnable for active objects that have not had them, then Start where due.</summary>
        static void Begin()
        {
            for (int i = 0; i < objects.Count; i++)
            {
                if (objects[i].activeInHierarchy) objects[i].Wake(false);
            }
            ForEachScript(s => s.awoken && !s.started, s => { s.started = true; s.Send("Start"); });
        }

        static void ForEachScript(Func<MonoBehaviour, bool> due, Action<MonoBehaviour> message)
        {
            for (int i = 0; i < objects.Count; i++)
            {
                foreach (var script in objects[i].Scripts)
                {
                    if (objects[i].activeInHierarchy && due(script)) message(script);
                }
            }
        }
    }
}
