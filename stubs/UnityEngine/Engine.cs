// Stands in for the Unity engine's player loop, input, time and 2D contacts. The host loads a
// scene it has built, steps frames with a set of held keys, and resets for a fresh scene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Engine
    {
        public static readonly List<GameObject> Objects = new List<GameObject>();
        static readonly List<(MonoBehaviour owner, IEnumerator routine, int wakeAt)> coroutines = new List<(MonoBehaviour, IEnumerator, int)>();
        static HashSet<(CircleCollider2D, CircleCollider2D)> contacts = new HashSet<(CircleCollider2D, CircleCollider2D)>();

        // An empty scene, with time, input and volume as at start.
        public static void Reset()
        {
            Objects.Clear();
            coroutines.Clear();
            contacts.Clear();
            Time.frameCount = 0;
            Input.Hold(new KeyCode[0], false);
            AudioListener.volume = 1;
        }

        // Awake then OnEnable on each script of an active object, in creation order.
        public static void Load()
        {
            foreach (var behaviour in Behaviours().Where(b => b.gameObject.activeInHierarchy))
            {
                Awake(behaviour);
                if (behaviour.enabled)
                {
                    behaviour.Call("OnEnable");
                }
            }
        }

        // Runs frames with the keys held; the first frame is a fresh press of them.
        public static void Step(int frames, params KeyCode[] keys)
        {
            for (int i = 0; i < frames; i++)
            {
                Time.frameCount++;
                Input.Hold(keys, i == 0);
                foreach (var behaviour in Running().Where(b => !b.started))
                {
                    Awake(behaviour);
                    behaviour.started = true;
                    behaviour.Call("Start");
                }
                foreach (var behaviour in Running())
                {
                    behaviour.Call("FixedUpdate");
                }
                Touch();
                foreach (var behaviour in Running())
                {
                    behaviour.Call("Update");
                }
                foreach (var coroutine in coroutines.ToList())
                {
                    bool alive = coroutine.owner.gameObject.activeInHierarchy;
                    if (!alive || Time.frameCount >= coroutine.wakeAt)
                    {
                        coroutines.Remove(coroutine);
                        if (alive)
                        {
                            Resume(coroutine.owner, coroutine.routine);
                        }
                    }
                }
            }
        }

        internal static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                // A wait resumes on the first frame at which that much time has passed.
                float seconds = (routine.Current as WaitForSeconds)?.seconds ?? 0;
                // A coroutine that yields null wakes at the current frame. One started during
                // Update therefore resumes in that same frame's pass, whereas Unity resumes it
                // only in the next frame.
                coroutines.Add((owner, routine, Time.frameCount + (int)Math.Ceiling(seconds / Time.deltaTime - 0.001f)));
            }
        }

        static IEnumerable<MonoBehaviour> Behaviours() => Objects.ToList().SelectMany(o => o.GetComponents<MonoBehaviour>());

        static IEnumerable<MonoBehaviour> Running() => Behaviours().Where(b => b.enabled && b.gameObject.activeInHierarchy);

        static void Awake(MonoBehaviour behaviour)
        {
            if (!behaviour.awoken)
            {
                behaviour.awoken = true;
                behaviour.Call("Awake");
            }
        }

        // Two circles touch while their x/y distance is under the sum of the radii; one side needs
        // a Rigidbody2D.
        static void Touch()
        {
            var colliders = Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<CircleCollider2D>()).ToList();
            var touching = new HashSet<(CircleCollider2D, CircleCollider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    var (a, b) = (colliders[i], colliders[j]);
                    if ((a.GetComponent<Rigidbody2D>() != null || b.GetComponent<Rigidbody2D>() != null)
                        && Vector2.Distance(a.transform.position, b.transform.position) < a.radius + b.radius)
                    {
                        touching.Add((a, b));
                    }
                }
            }
            foreach (var (a, b) in touching.Except(contacts))
            {
                Contact(a, b, a.isTrigger || b.isTrigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D");
            }
            // Exits go only to pairs with a trigger, and no Stay message is ever sent. Unity also
            // sends OnCollisionExit2D for solid pairs and sends Stay messages each physics step.
            foreach (var (a, b) in contacts.Except(touching).Where(p => p.Item1.isTrigger || p.Item2.isTrigger))
            {
                Contact(a, b, "OnTriggerExit2D");
            }
            contacts = touching;
        }

        static void Contact(Collider2D a, Collider2D b, string message)
        {
            bool trigger = message != "OnCollisionEnter2D";
            foreach (var behaviour in a.gameObject.GetComponents<MonoBehaviour>())
            {
                behaviour.Call(message, trigger ? b : new Collision2D());
            }
            foreach (var behaviour in b.gameObject.GetComponents<MonoBehaviour>())
            {
                behaviour.Call(message, trigger ? a : new Collision2D());
            }
        }
    }

    public enum KeyCode
    {
        None, W, A, S, D, UpArrow, DownArrow, LeftArrow, RightArrow, Space, F, Return, Escape
    }

    public static class Input
    {
        static HashSet<KeyCode> held = new HashSet<KeyCode>();
        static HashSet<KeyCode> pressed = new HashSet<KeyCode>();

        internal static void Hold(KeyCode[] keys, bool fresh)
        {
            held = new HashSet<KeyCode>(keys);
            pressed = fresh ? held : new HashSet<KeyCode>();
        }

        public static bool anyKey => held.Count > 0;

        public static bool GetKey(KeyCode key) => held.Contains(key);

        public static bool GetKeyDown(KeyCode key) => pressed.Contains(key);

        /// <summary>
        /// The axis jumps straight to -1, 0 or 1. Unity's default keyboard axes ease toward those
        /// values over several frames.
        /// </summary>
        public static float GetAxis(string axisName) => axisName == "Horizontal"
            ? Axis(KeyCode.D, KeyCode.RightArrow) - Axis(KeyCode.A, KeyCode.LeftArrow)
            : Axis(KeyCode.W, KeyCode.UpArrow) - Axis(KeyCode.S, KeyCode.DownArrow);

        static float Axis(KeyCode key, KeyCode arrow) => GetKey(key) || GetKey(arrow) ? 1 : 0;
    }

    // 50 frames a second, for Update and FixedUpdate alike.
    public static class Time
    {
        public static float deltaTime => 0.02f;
        internal static int frameCount;

        public static float time => frameCount * deltaTime;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class Application
    {
        public static event Action quitting;

        public static void Quit()
        {
            quitting?.Invoke();
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max)
        {
        }
    }
}
