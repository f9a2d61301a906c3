// Stand-in for the Unity engine: game objects and the components the scripts use (no rendering, no editor).
using System.Reflection;

namespace UnityEngine
{
    public class GameObject
    {
        public string name;
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        internal bool destroyed;

        // A new object is in the scene; Engine.Prefab takes it out.
        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public T AddComponent<T>() where T : Component, new() => (T)Add(new T());

        internal Component Add(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        public T GetComponentInChildren<T>() where T : Component =>
            GetComponent<T>() ?? Engine.objects.Where(o => o.transform.parent == transform)
                .Select(o => o.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);

        // Calls the method of that name on each behaviour of the object, private ones too.
        public void SendMessage(string method, object value = null)
        {
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
            {
                Call(behaviour, method, value);
            }
        }

        internal static void Call(MonoBehaviour behaviour, string method, object value = null)
        {
            MethodInfo info = behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            info?.Invoke(behaviour, info.GetParameters().Length == 0 ? null : new[] { value });
        }

        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name && !o.destroyed);

        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.objects.Where(o => o.tag == tag && !o.destroyed).ToArray();
    }

    public class Component
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

        // Unity's test of a component: false when it is null or destroyed.
        public static implicit operator bool(Component component) => (object)component != null && !component.gameObject.destroyed;
    }

    public class Transform : Component
    {
        public Transform parent;
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Quaternion rotation = Quaternion.identity;

        // A child moves with its parent: its position is the parent's plus its own offset.
        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        public Vector3 eulerAngles => new Vector3(0, 0, rotation.z);

        public void Rotate(Vector3 angles) => rotation.z += angles.z;
        public void Rotate(float x, float y, float z) => rotation.z += z;
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public T GetComponentInParent<T>() where T : Component
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                if (t.GetComponent<T>() is T found) return found;
            }
            return null;
        }

        // Copies the object into the scene with its components and their public fields.
        public static Transform Instantiate(Transform original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = new GameObject(original.gameObject.name) { tag = original.gameObject.tag };
            copy.transform.localScale = original.localScale;
            copy.transform.rotation = rotation;
            copy.transform.position = position;
            foreach (Component component in original.gameObject.components.Where(c => c is not Transform))
            {
                Component made = (Component)Activator.CreateInstance(component.GetType());
                foreach (FieldInfo field in component.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
                {
                    field.SetValue(made, field.GetValue(component));
                }
                copy.Add(made);
            }
            return copy.transform;
        }

        // Takes effect at the end of the frame; from now on the object tests false.
        public static void Destroy(GameObject gameObject) => gameObject.destroyed = true;
    }

    public class Sprite
    {
        public string name;
    }

    public class SpriteRenderer : Component
    {
        public Color color = new Color(1, 1, 1);
        public Sprite sprite;
    }

    public class Rigidbody2D : Component
    {
        public Vector3 velocity;
        public float gravityScale = 1;
    }

    // Its world size is size times the object's scale; it does not turn.
    public class BoxCollider2D : Component
    {
        public Vector3 size = new Vector3(1, 1);
    }

    public struct ContactPoint2D
    {
        public Vector3 normal;
    }

    public class Collision2D
    {
        public GameObject gameObject;
        public ContactPoint2D[] contacts;
    }

    public class AudioClip
    {
        public string name;
    }

    // Stand-in for the sound device: a clip is played by printing its name.
    public class AudioSource : Component
    {
        public void PlayOneShot(AudioClip clip) => Console.WriteLine("sound: " + clip.name);
    }
}
