// Stand-in for the Unity engine: box colliders, rigidbodies, triggers and raycasts in x and y,
// the orthographic camera and the screen.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Box overlap tests in x and y only, a body integrator and trigger bookkeeping kept in a
    /// static set of touching pairs, plus the camera's mapping between world and screen.
    /// </summary>
    public class Collider : Behaviour
    {
        public bool isTrigger;
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;

        /// <summary>
        /// The box is centred on the object's position, with no rotation, scale or centre offset,
        /// and z is ignored, unlike Unity's BoxCollider.
        /// </summary>
        internal bool Contains(Vector3 point)
        {
            Vector3 c = transform.position;
            return Math.Abs(point.x - c.x) <= size.x / 2f && Math.Abs(point.y - c.y) <= size.y / 2f;
        }

        internal bool Overlaps(BoxCollider other)
        {
            Vector3 a = transform.position;
            Vector3 b = other.transform.position;
            return Math.Abs(a.x - b.x) < (size.x + other.size.x) / 2f && Math.Abs(a.y - b.y) < (size.y + other.size.y) / 2f;
        }
    }

    /// <summary>
    /// A force is applied over one 0.02 s step and divided by the mass, as Unity's default force
    /// mode does.
    /// </summary>
    public class Rigidbody : Component
    {
        private bool kinematic;

        public bool useGravity = true;
        public float mass = 1f;
        public float drag;
        public Vector3 velocity;

        public bool isKinematic
        {
            get { return kinematic; }
            set
            {
                kinematic = value;
                if (value)
                {
                    velocity = Vector3.zero;
                }
            }
        }

        public void AddForce(Vector3 force)
        {
            velocity += force * 0.02f / mass;
        }

        public void AddForce(float x, float y, float z)
        {
            AddForce(new Vector3(x, y, z));
        }
    }

    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    public static class Physics
    {
        private static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        /// <summary>
        /// The nearest active, enabled collider under the ray, triggers included.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit();
            foreach (BoxCollider box in Engine.All<BoxCollider>())
            {
                // Only the ray's origin is tested, and the smallest z wins; direction and length
                // are not used, unlike Unity, which casts along the ray.
                if (box.enabled && box.Contains(ray.origin) && (hitInfo.collider == null || box.transform.position.z < hitInfo.collider.transform.position.z))
                {
                    hitInfo.collider = box;
                }
            }
            return hitInfo.collider != null;
        }

        /// <summary>
        /// Moves the bodies that are not kinematic, then sends OnTriggerEnter to both sides of each
        /// pair that starts to overlap where at least one is a trigger.
        /// </summary>
        internal static void Step(float dt)
        {
            foreach (Rigidbody body in Engine.All<Rigidbody>())
            {
                if (!body.isKinematic)
                {
                    if (body.useGravity)
                    {
                        body.velocity += new Vector3(0f, -9.81f, 0f) * dt;
                    }
                    body.velocity = body.velocity * Math.Max(0f, 1f - body.drag * dt);
                    body.transform.position += body.velocity * dt;
                }
            }
            List<BoxCollider> boxes = Engine.All<BoxCollider>().FindAll(b => b.enabled);
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            List<(Collider, Collider)> entered = new List<(Collider, Collider)>();
            for (int i = 0; i < boxes.Count; i++)
            {
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    // Only pairs with a trigger are reported, and no Rigidbody is needed; Unity
                    // also requires a Rigidbody on one side, sends OnTriggerStay and
                    // OnTriggerExit, and stops solid colliders passing through each other.
                    if ((boxes[i].isTrigger || boxes[j].isTrigger) && boxes[i].Overlaps(boxes[j]))
                    {
                        now.Add((boxes[i], boxes[j]));
                        if (!touching.Contains((boxes[i], boxes[j])))
                        {
                            entered.Add((boxes[i], boxes[j]));
                        }
                    }
                }
            }
            touching = now;
            foreach ((Collider a, Collider b) in entered)
            {
                Trigger(a, b);
                Trigger(b, a);
            }
        }

        private static void Trigger(Collider self, Collider other)
        {
            if (self != null && other != null && self.gameObject.activeInHierarchy && other.gameObject.activeInHierarchy)
            {
                foreach (Component c in self.gameObject.components.ToArray())
                {
                    if (c is MonoBehaviour)
                    {
                        Engine.Send(c, "OnTriggerEnter", other);
                    }
                }
            }
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed size, unlike Unity, which reports the current window.
        /// </summary>
        public static int width { get { return 960; } }
        public static int height { get { return 540; } }
    }

    /// <summary>
    /// An orthographic camera looking along z; rect is its viewport on the screen.
    /// </summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public Rect rect = new Rect(0f, 0f, 1f, 1f);

        public static Camera main
        {
            get { return Engine.All<Camera>().Find(c => c.enabled && c.tag == "MainCamera"); }
        }

        private float HalfWidth
        {
            get { return orthographicSize * Screen.width * rect.width / (Screen.height * rect.height); }
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 eye = transform.position;
            float vx = (position.x - eye.x) / (2f * HalfWidth) + 0.5f;
            float vy = (position.y - eye.y) / (2f * orthographicSize) + 0.5f;
            return new Vector3((rect.x + vx * rect.width) * Screen.width, (rect.y + vy * rect.height) * Screen.height, position.z - eye.z);
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 eye = transform.position;
            float vx = (position.x / Screen.width - rect.x) / rect.width;
            float vy = (position.y / Screen.height - rect.y) / rect.height;
            Vector3 origin = new Vector3(eye.x + (vx - 0.5f) * 2f * HalfWidth, eye.y + (vy - 0.5f) * 2f * orthographicSize, eye.z);
            return new Ray { origin = origin, direction = new Vector3(0f, 0f, 1f) };
        }
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Ended,
    }

    public enum KeyCode
    {
        Escape = 27,
    }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
        public Vector2 deltaPosition;
    }

    /// <summary>
    /// The example sets the touches and keys of each frame; they are cleared when the frame ends.
    /// </summary>
    public static class Input
    {
        private static readonly List<Touch> touches = new List<Touch>();
        private static readonly List<KeyCode> keysDown = new List<KeyCode>();

        public static int touchCount { get { return touches.Count; } }
        public static Touch GetTouch(int index) { return touches[index]; }
        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
        public static void SetTouch(Touch touch) { touches.Add(touch); }
        public static void SetKeyDown(KeyCode key) { keysDown.Add(key); }

        internal static void Clear()
        {
            touches.Clear();
            keysDown.Clear();
        }
    }
}
