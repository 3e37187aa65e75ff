// Stand-in for the Unity engine, which can't be had here: the host's part. It holds the scene and
// runs a frame: time, physics and triggers, Start and Update, coroutines, then destroys.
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
        /// Every frame lasts exactly 1/60 s in this stub, so Time.deltaTime never varies, unlike
        /// Unity, where it follows the real frame time.
        /// </summary>
        public const float frameTime = 1 / 60f;
        static readonly Vector3 gravity = new Vector3(0, -9.81f, 0);

        public static List<GameObject> objects = new List<GameObject>();
        internal static List<(GameObject target, float at)> destroys = new List<(GameObject, float)>();
        static List<(MonoBehaviour owner, IEnumerator routine, float at)> coroutines = new List<(MonoBehaviour, IEnumerator, float)>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static int frame;

        // Starts clean: an empty scene, time 0, no input.
        public static void Reset()
        {
            objects.Clear();
            destroys.Clear();
            coroutines.Clear();
            touching.Clear();
            frame = 0;
            Time.time = 0;
            Time.deltaTime = 0;
            Input.held.Clear();
            Input.pressed.Clear();
            Input.mousePosition = Vector3.zero;
            Application.quit = false;
        }

        public static void Step()
        {
            frame++;
            Time.deltaTime = frameTime;
            Time.time = frame * frameTime;

            MoveBodies();
            Triggers();

            List<MonoBehaviour> behaviours = Active<MonoBehaviour>();
            foreach (MonoBehaviour behaviour in behaviours)
                if (!behaviour.started && behaviour.gameObject.activeInHierarchy)
                {
                    behaviour.started = true;
                    Call(behaviour, "Start");
                }
            foreach (MonoBehaviour behaviour in behaviours)
                if (behaviour.started && behaviour.gameObject.activeInHierarchy)
                    Call(behaviour, "Update");

            // A coroutine whose object is gone or inactive when it is due stops.
            foreach (var due in coroutines.Where(c => c.at <= Time.time).ToList())
            {
                coroutines.Remove(due);
                if (due.owner.gameObject.activeInHierarchy)
                    Resume(due.owner, due.routine);
            }

            foreach (var due in destroys.Where(d => d.at <= Time.time).ToList())
            {
                destroys.Remove(due);
                objects.Remove(due.target);
            }

            Input.pressed.Clear();
        }

        internal static List<T> Active<T>() => objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToList();

        internal static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            Guard(() =>
            {
                if (routine.MoveNext())
                    coroutines.Add((owner, routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
            });
        }

        static void MoveBodies()
        {
            foreach (Rigidbody body in Active<Rigidbody>())
                if (!body.isKinematic)
                {
                    if (body.useGravity)
                        body.velocity += gravity * frameTime;
                    body.transform.position += body.velocity * frameTime;
                }
        }

        // OnTriggerEnter goes to the scripts of both objects once, when a pair starts to overlap,
        // where one is a trigger and one has a Rigidbody.
        static void Triggers()
        {
            // Only entering is reported: this stub sends no OnTriggerStay or OnTriggerExit, unlike
            // Unity, which sends both.
            List<Collider> colliders = Active<Collider>();
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    if ((a.isTrigger || b.isTrigger) && (a.GetComponent<Rigidbody>() != null || b.GetComponent<Rigidbody>() != null) && Overlap(a, b))
                    {
                        now.Add((a, b));
                        if (touching.Contains((a, b)))
                            continue;
                        Enter(a, b);
                        Enter(b, a);
                    }
                }
            touching = now;
        }

        static void Enter(Collider self, Collider other)
        {
            foreach (MonoBehaviour behaviour in self.gameObject.components.OfType<MonoBehaviour>().ToList())
                Call(behaviour, "OnTriggerEnter", other);
        }

        /// <summary>
        /// Boxes are compared axis-aligned, ignoring rotation and scale, unlike Unity's box
        /// colliders, which turn and scale with their transform.
        /// </summary>
        static bool Overlap(Collider a, Collider b)
        {
            Vector3 apart = a.transform.position + a.center - b.transform.position - b.center;
            Vector3 reach = (a.size + b.size) / 2;
            return Math.Abs(apart.x) < reach.x && Math.Abs(apart.y) < reach.y && Math.Abs(apart.z) < reach.z;
        }

        static void Call(MonoBehaviour behaviour, string method, params object[] args)
        {
            MethodInfo found = behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (found != null)
                Guard(() => found.Invoke(behaviour, args));
        }

        // An exception from a script is printed, and the frame goes on.
        static void Guard(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Console.Error.WriteLine((e as TargetInvocationException)?.InnerException ?? e);
            }
        }
    }
}
