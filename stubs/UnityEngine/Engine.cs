// The host's side of the Unity stand-in (the Unity player is not rebuilt here): runs a frame as
// the player would, holds a key or a tap for one frame, loads scenes through the host's scene
// builder, and prints one line for each log, sound played, scene loaded, URL opened and quit.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// Builds the scene for a build index or a name, and returns the scene's name.
        /// </summary>
        public static Func<object, string> SceneBuilder;
        public static string Scene;
        public static List<string> Output = new List<string>();
        public static List<GameObject> objects = new List<GameObject>();
        internal static List<MonoBehaviour> starts = new List<MonoBehaviour>();
        internal static List<(MonoBehaviour, IEnumerator)> routines = new List<(MonoBehaviour, IEnumerator)>();
        internal static object pendingScene;

        public static void Print(string line)
        {
            Output.Add(line);
            Console.WriteLine(line);
        }

        /// <summary>
        /// Drops the live objects, their coroutines and tweens, and builds the scene.
        /// </summary>
        public static void Load(object scene)
        {
            pendingScene = null;
            objects.Clear();
            starts.Clear();
            routines.Clear();
            DG.Tweening.Tween.all.Clear();
            Scene = SceneBuilder(scene);
            Print("scene " + Scene);
        }

        public static void Flush()
        {
            if (pendingScene != null)
            {
                Load(pendingScene);
            }
        }

        /// <summary>
        /// One frame of 1/60 s real time: pending Starts, then Update, coroutines and tweens.
        /// </summary>
        public static void Frame(KeyCode? key = null, bool tap = false)
        {
            Input.heldKey = key;
            Input.tapped = tap;
            var running = routines.ToList();
            Time.realtime += 1 / 60.0;
            Time.deltaTime = Time.timeScale / 60;
            Time.time += Time.deltaTime;
            foreach (MonoBehaviour behaviour in starts.ToList().Where(b => b.gameObject.activeInHierarchy))
            {
                starts.Remove(behaviour);
                Call(behaviour, "Start", null);
            }
            foreach (GameObject gameObject in objects.ToList().Where(o => o.activeInHierarchy))
            {
                foreach (MonoBehaviour behaviour in gameObject.components.OfType<MonoBehaviour>().Where(b => !starts.Contains(b)).ToList())
                {
                    Call(behaviour, "Update", null);
                }
            }
            foreach (var routine in running.Where(r => routines.Contains(r)))
            {
                if ((routine.Item2.Current as YieldInstruction)?.done() != false && !routine.Item2.MoveNext())
                {
                    routines.Remove(routine);
                }
            }
            DG.Tweening.Tween.StepAll(Time.deltaTime, 1 / 60f);
            Input.heldKey = null;
            Input.tapped = false;
            Flush();
        }

        /// <summary>
        /// Calls a script's method by name, public or private, with the value where it takes one.
        /// </summary>
        internal static object Call(MonoBehaviour behaviour, string name, object value)
        {
            MethodInfo method = behaviour.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            object[] arguments = method?.GetParameters().Length > 0 ? new[] { value } : null;
            return method?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, arguments, null);
        }
    }
}
