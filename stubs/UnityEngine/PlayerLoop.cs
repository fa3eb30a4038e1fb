// Stand-in for Unity's player loop (not the real engine): the host drives it frame by frame with
// a fixed time step and delivers pause and quit. Scripts' messages are private methods found by
// name; an exception from a script is logged and the frame goes on.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        internal static readonly List<GameObject> world = new List<GameObject>();
        internal static readonly HashSet<GameObject> kept = new HashSet<GameObject>();
        internal static readonly List<Object> destroyed = new List<Object>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static string sceneToLoad;
        internal static int frameCount;

        /// <summary>Runs one frame: Start, Update, coroutines, layout, then destroys and scene loads.</summary>
        public static void Frame()
        {
            Time.now += Time.deltaTime;
            frameCount++;
            var scripts = Scripts();
            foreach (var script in scripts.Where(s => !s.started))
            {
                script.started = true;
                Send(script, "Start");
            }
            // Only Start and Update are sent each frame; FixedUpdate and LateUpdate, which Unity
            // also calls, are never sent.
            foreach (var script in scripts)
                if (!script.IsDestroyed && script.gameObject.activeInHierarchy)
                    Send(script, "Update");
            foreach (var coroutine in coroutines.ToArray())
            {
                if (coroutine.owner.IsDestroyed || !coroutine.owner.gameObject.activeInHierarchy)
                    coroutines.Remove(coroutine);
                else if (Time.now >= coroutine.wakeTime - 1e-6 && coroutine.steppedFrame != frameCount)
                    Step(coroutine);
            }
            foreach (var layout in Object.FindObjectsOfType<UI.HorizontalLayoutGroup>(false))
                layout.Arrange();
            EndFrame();
        }

        public static void Pause(bool paused) => SendAll("OnApplicationPause", paused);

        public static void Quit() => SendAll("OnApplicationQuit");

        /// <summary>Destroys every object and coroutine, as a new process would start.</summary>
        public static void Reset()
        {
            destroyed.AddRange(world);
            kept.Clear();
            sceneToLoad = null;
            EndFrame();
            coroutines.Clear();
            Time.now = 0;
        }

        static List<MonoBehaviour> Scripts() =>
            world.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();

        static void SendAll(string message, params object[] args)
        {
            foreach (var script in Scripts())
                Send(script, message, args);
        }

        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        internal static void Send(MonoBehaviour script, string message, params object[] args)
        {
            var key = (script.GetType(), message);
            if (!messages.TryGetValue(key, out var method))
                messages[key] = method = script.GetType().GetMethod(message,
                    BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null,
                    args.Select(a => a.GetType()).ToArray(), null);
            if (method == null)
                return;
            try { method.Invoke(script, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        }

        internal static void Step(Coroutine coroutine)
        {
            coroutine.steppedFrame = frameCount;
            try
            {
                if (!coroutine.routine.MoveNext())
                    coroutines.Remove(coroutine);
                else if (coroutine.routine.Current is WaitForSeconds wait)
                    coroutine.wakeTime = Time.now + wait.seconds;
            }
            catch (Exception e)
            {
                coroutines.Remove(coroutine);
                Debug.LogException(e);
            }
        }

        static void EndFrame()
        {
            // Destroyed objects get no OnDestroy message here, unlike Unity.
            foreach (var obj in destroyed.ToArray())
            {
                if (obj is GameObject gameObject)
                    Remove(gameObject);
                else if (obj is Component component)
                    component.gameObject.components.Remove(component);
                obj.destroyed = true;
            }
            destroyed.Clear();
            if (sceneToLoad == null)
                return;
            var scene = sceneToLoad;
            sceneToLoad = null;
            foreach (var root in world.Where(g => g.transform.parent == null && !kept.Contains(g)).ToArray())
                Remove(root);
            SceneManager.scenes[scene]();
        }

        static void Remove(GameObject gameObject)
        {
            foreach (var child in gameObject.transform.children.ToArray())
                Remove(child.gameObject);
            gameObject.transform.SetParent(null, false);
            gameObject.destroyed = true;
            world.Remove(gameObject);
        }
    }

    public static class Debug
    {
        public static void LogException(Exception exception) =>
            Console.WriteLine($"{exception.GetType().Name}: {exception.Message}\n{exception.StackTrace}");
    }
}
