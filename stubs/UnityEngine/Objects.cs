// A stand-in for the Unity engine: its objects and components, with cloning and deferred Destroy.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        public static GameObject Instantiate(GameObject original) => Instantiate(original, original.transform.position, original.transform.rotation);

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) => Instantiate(original, position, rotation, null);

        // Clones the hierarchy; references into it point at the clone's own objects, as Unity's do.
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation, Transform parent)
        {
            var map = new Dictionary<Object, Object>();
            GameObject clone = Copy(original, parent, map);
            clone.SetActive(true);
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            MonoBehaviour[] behaviours = map.Values.OfType<MonoBehaviour>().ToArray();
            foreach (MonoBehaviour b in behaviours)
            {
                b.started = false;
                for (System.Type t = b.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        object value = f.GetValue(b);
                        if (value is Object o && map.TryGetValue(o, out Object mapped))
                        { f.SetValue(b, mapped); }
                        else if (value is Object[] array)
                        {
                            array = (Object[])array.Clone();
                            for (int i = 0; i < array.Length; i++)
                                if (array[i] != null && map.TryGetValue(array[i], out mapped)) { array[i] = mapped; }
                            f.SetValue(b, array);
                        }
                    }
            }
            foreach (MonoBehaviour b in behaviours)
                if (b.gameObject.activeInHierarchy) { Engine.Call(b, "Awake"); }
            return clone;
        }

        static GameObject Copy(GameObject original, Transform parent, Dictionary<Object, Object> map)
        {
            // The clone keeps the original's name, unlike Unity, which appends "(Clone)".
            var copy = new GameObject(original.name) { tag = original.tag };
            copy.SetActive(original.activeSelf);
            copy.transform.parent = parent;
            copy.transform.position = original.transform.position;
            copy.transform.localScale = original.transform.localScale;
            copy.transform.rotation = original.transform.rotation;
            map[original] = copy;
            map[original.transform] = copy.transform;
            foreach (Component c in original.components.Skip(1))
            {
                Component k = c.Copy();
                k.gameObject = copy;
                copy.components.Add(k);
                map[c] = k;
            }
            foreach (Transform child in original.transform.children)
            { Copy(child.gameObject, copy.transform, map); }
            return copy;
        }

        // Takes effect at the end of the frame, children included.
        public static void Destroy(GameObject obj) => Engine.destroyed.Add(obj);

        public static T[] FindObjectsOfType<T>() where T : Object =>
            GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components.Prepend<Object>(g)).OfType<T>().ToArray();
    }

    public class GameObject : Object
    {
        internal static List<GameObject> all = new List<GameObject>();
        internal List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public Transform transform;
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name)
        {
            this.name = name;
            all.Add(this);
            transform = AddComponent<Transform>();
        }

        internal bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Only sets the flag: unlike Unity, activating an object calls no Awake or OnEnable here,
        /// which is why Instantiate calls Awake itself.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        public bool CompareTag(string tag_) => tag == tag_;

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T { gameObject = this };
            components.Add(c);
            if (c is MonoBehaviour b && activeInHierarchy) { Engine.Call(b, "Awake"); }
            return c;
        }

        // Reaches private methods too, as Unity's does.
        public void SendMessage(string methodName, object value = null)
        {
            // A message that no component handles is skipped silently; Unity's SendMessage by
            // default logs an error when nothing receives it.
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToArray())
            { Engine.Call(b, methodName, value); }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        internal Component Copy() => (Component)MemberwiseClone();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
    }

    public class Transform : Component
    {
        /// <summary>
        /// Positions are stored as world values: unlike Unity, moving, rotating or scaling a parent
        /// never carries its children along.
        /// </summary>
        public Vector3 position, localScale = new Vector3(1, 1, 1);
        public Quaternion rotation = Quaternion.identity;
        internal List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public void Rotate(Vector3 eulers) => Rotate(eulers.x, eulers.y, eulers.z);
        public void Rotate(float x, float y, float z) => rotation *= Quaternion.Euler(x, y, z);
        public void Translate(float x, float y, float z) => position += rotation * new Vector3(x, y, z);
    }

    // A sphere: its radius scales with the object's largest scale.
    public class Collider : Component
    {
        public float radius = 0.5f;
    }

    public class AudioSource : Behaviour
    {
        public float pitch = 1;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// Only sets a flag that never clears and ignores enabled; unlike Unity, nothing plays, and
        /// isPlaying does not turn false when a clip would end.
        /// </summary>
        public void Play() => isPlaying = true;
    }

    public class SpriteRenderer : Component
    {
        public Color color = new Color(1, 1, 1);
    }

    public class Material : Object
    {
        public Color color = new Color(1, 1, 1);
    }

    public class MeshRenderer : Component
    {
        Material own;
        MeshRenderer owner;

        // Each renderer gets its own copy at the first read, clones included, as Unity's getter gives.
        public Material material
        {
            get
            {
                if (owner != this) { own = new Material { color = own?.color ?? new Color(1, 1, 1) }; owner = this; }
                return own;
            }
        }
    }
}
