// The frame loop: the part of the Unity player that wakes a scene and runs its frames. It is no
// Unity member; the example and the tests build a scene's objects and play it through here.
// Unity's messages (Awake, OnEnable, Start, Update, ...) are found by name, private ones included.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        public static readonly List<GameObject> objects = new List<GameObject>();
        public static bool hasQuit;
        internal static double time;
        internal static KeyCode? keyDown;
        internal static readonly List<(MonoBehaviour owner, string method, double due)> invokes = new List<(MonoBehaviour, string, double)>();
        internal static readonly List<(MonoBehaviour owner, IEnumerator routine)> routines = new List<(MonoBehaviour, IEnumerator)>();
        static readonly HashSet<Behaviour> started = new HashSet<Behaviour>();
        static bool isAwake;

        static List<Behaviour> Behaviours() => objects.SelectMany(o => o.components).OfType<Behaviour>().ToList();

        /// <summary>Ends the scene that plays: its behaviours are disabled and its objects destroyed.</summary>
        public static void Unload()
        {
            foreach (var b in Behaviours().Where(b => b.isActiveAndEnabled))
                Send(b, "OnDisable");
            // Objects are only flagged destroyed and get no OnDestroy, unlike Unity.
            foreach (var o in objects)
            {
                o.destroyed = true;
                o.components.ForEach(c => c.destroyed = true);
            }
            objects.Clear();
            invokes.Clear();
            routines.Clear();
            started.Clear();
            isAwake = hasQuit = false;
        }

        /// <summary>Awake on every component, then OnEnable on the active ones.</summary>
        public static void Wake()
        {
            isAwake = true;
            // Awake goes to every behaviour, including those on inactive objects, unlike Unity,
            // which wakes a component only once its object is first active.
            foreach (var b in Behaviours())
                Send(b, "Awake");
            foreach (var b in Behaviours().Where(b => b.isActiveAndEnabled))
                Send(b, "OnEnable");
        }

        public static void Step(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            time += deltaTime;
            var live = Behaviours().Where(b => b.isActiveAndEnabled).ToList();
            foreach (var b in live.Where(started.Add).ToList())
                Send(b, "Start");
            foreach (var b in live.Where(b => b.isActiveAndEnabled))
                Send(b, "Update");
            foreach (var invoke in invokes.Where(i => i.due <= time).ToList())
            {
                invokes.Remove(invoke);
                if (invoke.owner)
                    Send(invoke.owner, invoke.method);
            }
            // Each routine advances one step per frame whatever it yields, unlike Unity, which
            // waits out a WaitForSeconds or other yield instruction.
            foreach (var r in routines.ToList())
                if (!r.owner || !r.owner.gameObject.activeInHierarchy || !r.routine.MoveNext())
                    routines.Remove(r);
        }

        /// <summary>Holds the key down for one frame.</summary>
        public static void Press(KeyCode key, float deltaTime)
        {
            keyDown = key;
            Step(deltaTime);
            keyDown = null;
        }

        internal static void Quit()
        {
            foreach (var b in Behaviours())
                Send(b, "OnApplicationQuit");
            hasQuit = true;
        }

        internal static void SendEnabled(GameObject o, bool isEnabled)
        {
            if (!isAwake)
                return;
            foreach (var b in o.components.OfType<Behaviour>().Where(b => b.enabled).ToList())
                Send(b, isEnabled ? "OnEnable" : "OnDisable");
            foreach (var child in o.children.Where(c => c.activeSelf))
                SendEnabled(child, isEnabled);
        }

        static void Send(Component c, string message)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (var type = c.GetType(); type != null; type = type.BaseType)
            {
                var method = type.GetMethod(message, flags, Type.EmptyTypes);
                if (method != null)
                {
                    method.Invoke(c, BindingFlags.DoNotWrapExceptions, null, null, null);
                    return;
                }
            }
        }
    }
}
