// A stand-in for the Unity engine, so that these scripts run without the engine: an orthographic
// camera, box raycasts, rigidbodies without a physics engine, and a stand-in input device and screen
// that the host sets.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public RenderTexture targetTexture;
        public Color backgroundColor;

        public static Camera main
        {
            get
            {
                return Object.Live.OfType<Camera>().FirstOrDefault(c => Engine.IsRunning(c) && c.tag == "MainCamera");
            }
        }

        float HalfWidth
        {
            get { return orthographicSize * Screen.width / Screen.height; }
        }

        /// <summary>p.z is the distance along the camera's forward.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            // Points map through an orthographic view only; Unity's Camera uses a perspective
            // projection unless orthographic is set.
            float right = (p.x / Screen.width * 2 - 1) * HalfWidth;
            float up = (p.y / Screen.height * 2 - 1) * orthographicSize;
            return transform.position + transform.right * right + transform.up * up + transform.forward * p.z;
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            var d = p - transform.position;
            return new Vector3(
                (Vector3.Dot(d, transform.right) / HalfWidth + 1) / 2 * Screen.width,
                (Vector3.Dot(d, transform.up) / orthographicSize + 1) / 2 * Screen.height,
                Vector3.Dot(d, transform.forward));
        }

        public Ray ScreenPointToRay(Vector3 p)
        {
            return new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0)), transform.forward);
        }

        internal void Render()
        {
            targetTexture?.Fill(backgroundColor);
        }
    }

    public static class RectTransformUtility
    {
        public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint)
        {
            var p = cam.WorldToScreenPoint(worldPoint);
            return new Vector2(p.x, p.y);
        }
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction.normalized;
        }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Collider collider;
        public float distance;
    }

    public static class Physics
    {
        /// <summary>The nearest enabled BoxCollider on an active object that the ray meets.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = default(RaycastHit);
            foreach (var box in Object.Live.OfType<BoxCollider>())
            {
                if (!box || !box.enabled || !box.gameObject.activeInHierarchy)
                {
                    continue;
                }
                // Only BoxColliders are found, and each is tested as a box aligned to the world
                // axes, ignoring the object's rotation, unlike Unity, whose colliders turn with
                // their transform.
                var scale = box.transform.WorldScale;
                var center = box.transform.position + Vector3.Scale(box.center, scale);
                var half = Vector3.Scale(box.size, scale) * 0.5f;
                float near = float.NegativeInfinity, far = float.PositiveInfinity;
                var o = new[] { ray.origin.x - center.x, ray.origin.y - center.y, ray.origin.z - center.z };
                var d = new[] { ray.direction.x, ray.direction.y, ray.direction.z };
                var h = new[] { Math.Abs(half.x), Math.Abs(half.y), Math.Abs(half.z) };
                for (int i = 0; i < 3 && near <= far; i++)
                {
                    if (d[i] == 0)
                    {
                        if (Math.Abs(o[i]) > h[i])
                        {
                            far = float.NegativeInfinity;
                        }
                        continue;
                    }
                    float t1 = (-h[i] - o[i]) / d[i], t2 = (h[i] - o[i]) / d[i];
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                // A ray that starts inside a box hits its far side here, whereas Unity reports no
                // hit for a collider that contains the origin.
                float t = near >= 0 ? near : far;
                if (near <= far && t >= 0 && (hitInfo.collider == null || t < hitInfo.distance))
                {
                    hitInfo = new RaycastHit { point = ray.origin + ray.direction * t, collider = box, distance = t };
                }
            }
            return hitInfo.collider != null;
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);
    }

    public class Collision
    {
        public GameObject gameObject { get; private set; }

        /// <summary>host: a collision with other.</summary>
        public Collision(GameObject other)
        {
            gameObject = other;
        }
    }

    public enum ForceMode
    {
        Impulse = 1
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity, angularVelocity;
        public bool isKinematic;
        public float mass = 1;

        public Vector3 position
        {
            get { return transform.position; }
            set { transform.position = value; }
        }

        public void AddForce(Vector3 force, ForceMode mode)
        {
            // mode is ignored and isKinematic is not checked, so a kinematic body is pushed too,
            // unlike Unity, where forces do not move it.
            velocity = velocity + force * (1 / mass);
        }
    }

    public enum KeyCode
    {
        None = 0,
        Space = 32,
        A = 97
    }

    /// <summary>A stand-in device: the host sets what is held, pointed at and tilted.</summary>
    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static bool mouseHeld, mouseDown, mouseUp;

        /// <summary>Settable by the host.</summary>
        public static Vector3 mousePosition { get; set; }

        /// <summary>host: presses or releases mouse button 0.</summary>
        public static void SetMouseButton(bool pressed)
        {
            mouseDown |= pressed && !mouseHeld;
            mouseUp |= !pressed && mouseHeld;
            mouseHeld = pressed;
        }

        /// <summary>host: presses or releases a key.</summary>
        public static void SetKey(KeyCode key, bool pressed)
        {
            if (pressed && held.Add(key))
            {
                down.Add(key);
            }
            if (!pressed && held.Remove(key))
            {
                up.Add(key);
            }
        }

        /// <summary>host: sets an axis's value.</summary>
        public static void SetAxis(string axisName, float value)
        {
            axes[axisName] = value;
        }

        internal static void EndFrame()
        {
            mouseDown = mouseUp = false;
            down.Clear();
            up.Clear();
        }

        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && mouseDown;
        }

        public static bool GetMouseButton(int button)
        {
            return button == 0 && mouseHeld;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return button == 0 && mouseUp;
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return down.Contains(key);
        }

        public static bool GetKey(KeyCode key)
        {
            return held.Contains(key);
        }

        public static bool GetKeyUp(KeyCode key)
        {
            return up.Contains(key);
        }

        public static float GetAxis(string axisName)
        {
            // An axis that was never set gives 0 here, unlike Unity, which throws for an axis that
            // is not defined.
            return axes.TryGetValue(axisName, out var value) ? value : 0;
        }
    }

    public static class Screen
    {
        /// <summary>Settable by the host.</summary>
        public static int width { get; set; } = 1920;
        public static int height { get; set; } = 1080;
    }
}
