// Stand-in for the Unity engine: the scene loader, the frame loop and a plain 2D physics step.
namespace UnityEngine
{
    public static class Engine
    {
        public static readonly List<GameObject> objects = new List<GameObject>();
        // Each scene's builder, by name; it makes the scene's objects in code.
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        public static string scene;
        internal static string loading;
        static HashSet<(BoxCollider2D, BoxCollider2D)> touching = new HashSet<(BoxCollider2D, BoxCollider2D)>();

        public static void Load(string name)
        {
            objects.Clear();
            touching.Clear();
            scene = name;
            loading = null;
            scenes[name]();
        }

        // A prefab is kept out of the scene: not updated, not hit, not found; Instantiate copies it in.
        public static Transform Prefab(GameObject gameObject)
        {
            objects.Remove(gameObject);
            return gameObject.transform;
        }

        public static void Frame()
        {
            for (int i = 0; i < objects.Count; i++)
            {
                foreach (MonoBehaviour behaviour in objects[i].components.OfType<MonoBehaviour>().ToList())
                {
                    if (behaviour.started || objects[i].destroyed) continue;
                    behaviour.started = true;
                    GameObject.Call(behaviour, "Start");
                }
            }
            foreach (GameObject gameObject in objects.ToList())
            {
                if (!gameObject.destroyed) gameObject.SendMessage("Update");
            }
            Physics();
            objects.RemoveAll(o => o.destroyed);
            if (loading != null) Load(loading);
        }

        static void Physics()
        {
            List<BoxCollider2D> boxes = objects.Where(o => !o.destroyed).Select(o => o.GetComponent<BoxCollider2D>()).Where(b => b != null).ToList();
            foreach (BoxCollider2D box in boxes)
            {
                Rigidbody2D body = box.GetComponent<Rigidbody2D>();
                if (body == null) continue;
                body.velocity.y -= 9.81f * body.gravityScale * Time.deltaTime;
                Move(box, body, boxes, false);
                Move(box, body, boxes, true);
            }

            // A pair that begins to touch, one of them on a Rigidbody2D, is told once, on both sides.
            HashSet<(BoxCollider2D, BoxCollider2D)> now = new HashSet<(BoxCollider2D, BoxCollider2D)>();
            for (int i = 0; i < boxes.Count; i++)
            {
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    BoxCollider2D a = boxes[i], b = boxes[j];
                    Vector3 depth = Depth(a, b);
                    if (a.gameObject.destroyed || b.gameObject.destroyed || depth.x < -0.01f || depth.y < -0.01f) continue;
                    if (a.GetComponent<Rigidbody2D>() == null && b.GetComponent<Rigidbody2D>() == null) continue;
                    now.Add((a, b));
                    if (touching.Contains((a, b))) continue;
                    Vector3 normal = depth.x < depth.y ? new Vector3(Side(a, b, true), 0) : new Vector3(0, Side(a, b, false));
                    a.gameObject.SendMessage("OnCollisionEnter2D", Hit(b, normal));
                    b.gameObject.SendMessage("OnCollisionEnter2D", Hit(a, normal * -1));
                }
            }
            touching = now;
        }

        // Moves a body along one axis, then pushes it back out of each collider that has no body, stopping it along that axis.
        static void Move(BoxCollider2D box, Rigidbody2D body, List<BoxCollider2D> boxes, bool alongX)
        {
            Vector3 place = box.transform.position;
            if (alongX) place.x += body.velocity.x * Time.deltaTime;
            else place.y += body.velocity.y * Time.deltaTime;
            box.transform.position = place;
            foreach (BoxCollider2D other in boxes)
            {
                Vector3 depth = Depth(box, other);
                if (other == box || other.GetComponent<Rigidbody2D>() != null || depth.x < 0.001f || depth.y < 0.001f) continue;
                place = box.transform.position;
                if (alongX)
                {
                    place.x += Side(box, other, true) * depth.x;
                    body.velocity.x = 0;
                }
                else
                {
                    place.y += Side(box, other, false) * depth.y;
                    body.velocity.y = 0;
                }
                box.transform.position = place;
            }
        }

        // How far two boxes overlap on each axis; below zero they are apart.
        static Vector3 Depth(BoxCollider2D a, BoxCollider2D b)
        {
            Vector3 pa = a.transform.position, pb = b.transform.position;
            Vector3 sa = a.transform.localScale, sb = b.transform.localScale;
            return new Vector3((a.size.x * Mathf.Abs(sa.x) + b.size.x * Mathf.Abs(sb.x)) / 2 - Mathf.Abs(pa.x - pb.x),
                (a.size.y * Mathf.Abs(sa.y) + b.size.y * Mathf.Abs(sb.y)) / 2 - Mathf.Abs(pa.y - pb.y));
        }

        // 1 where a lies on the far side of b along the axis, else -1.
        static float Side(BoxCollider2D a, BoxCollider2D b, bool alongX) =>
            (alongX ? a.transform.position.x >= b.transform.position.x : a.transform.position.y >= b.transform.position.y) ? 1 : -1;

        static Collision2D Hit(BoxCollider2D other, Vector3 normal) =>
            new Collision2D { gameObject = other.gameObject, contacts = new[] { new ContactPoint2D { normal = normal } } };
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Takes effect at the end of the frame.
        public static void LoadScene(string name) => Engine.loading = name;
    }
}
