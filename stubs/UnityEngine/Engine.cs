// A stand-in for the Unity engine: the frame loop that Unity runs for the scripts.
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static List<GameObject> destroyed = new List<GameObject>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        // One frame: Start, Update, OnTriggerEnter for pairs that begin to overlap, then the frame's Destroys.
        public static void Step(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            foreach (MonoBehaviour b in Object.FindObjectsOfType<MonoBehaviour>())
                if (b.enabled && !b.started) { b.started = true; Call(b, "Start"); }
            foreach (MonoBehaviour b in Object.FindObjectsOfType<MonoBehaviour>())
                if (b.enabled) { Call(b, "Update"); }

            Collider[] colliders = Object.FindObjectsOfType<Collider>();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Length; i++)
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    if ((a.transform.position - b.transform.position).magnitude > Radius(a) + Radius(b)) { continue; }
                    now.Add((a, b));
                    if (touching.Contains((a, b))) { continue; }
                    // Every overlapping pair gets OnTriggerEnter here, with no Rigidbody or
                    // trigger flag, and no OnTriggerStay or OnTriggerExit ever follows; Unity
                    // sends trigger messages only when one side has a Rigidbody.
                    a.gameObject.SendMessage("OnTriggerEnter", b);
                    b.gameObject.SendMessage("OnTriggerEnter", a);
                }
            touching = now;

            foreach (GameObject g in destroyed)
            {
                g.transform.parent = null;
                Remove(g);
            }
            destroyed.Clear();
        }

        // Empties the scene.
        public static void Clear()
        {
            GameObject.all.Clear();
            destroyed.Clear();
            touching.Clear();
        }

        static float Radius(Collider c)
        {
            Vector3 s = c.transform.localScale;
            return c.radius * System.Math.Max(System.Math.Abs(s.x), System.Math.Max(System.Math.Abs(s.y), System.Math.Abs(s.z)));
        }

        static void Remove(GameObject g)
        {
            GameObject.all.Remove(g);
            foreach (Transform child in g.transform.children) { Remove(child.gameObject); }
        }

        internal static void Call(MonoBehaviour b, string name, object arg = null)
        {
            MethodInfo m = b.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            m?.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { arg });
        }
    }
}
