// A stand-in for the Unity engine, written from what src/ calls: the built-in components. They keep
// what they are given; nothing is drawn or heard.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        /// <summary>The active camera on an object tagged "MainCamera".</summary>
        public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

        /// <summary>Orthographic: the 1280 × 720 screen's centre is at the camera, 2 × orthographicSize units high.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float unitsPerPixel = 2 * orthographicSize / 720;
            Vector3 centre = transform.position;
            return new Vector3(centre.x + (position.x - 640) * unitsPerPixel, centre.y + (position.y - 360) * unitsPerPixel, centre.z + position.z);
        }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        Vector2 force;

        /// <summary>The force is applied in the next physics step (mass 1).</summary>
        public void AddForce(Vector2 force)
        {
            this.force += force;
        }

        /// <summary>
        /// Step applies no gravity or drag, unlike Unity, where a dynamic Rigidbody2D falls under
        /// gravity by default. Here a body keeps its velocity until a force changes it.
        /// </summary>
        internal void Step(float seconds)
        {
            velocity += force * seconds;
            force = default;
            transform.position += (Vector3)(velocity * seconds);
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
    }

    public class Collision2D
    {
        internal Collision2D(Collider2D collider) => this.collider = collider;

        /// <summary>The other collider.</summary>
        public Collider2D collider { get; }
    }

    public enum ForceMode { VelocityChange }

    public class Rigidbody : Component
    {
        public float maxAngularVelocity = 7;
        public Vector3 angularVelocity;

        public void AddRelativeTorque(Vector3 torque, ForceMode mode)
        {
            angularVelocity += transform.rotation * torque;
            if (angularVelocity.magnitude > maxAngularVelocity)
                angularVelocity = angularVelocity * (maxAngularVelocity / angularVelocity.magnitude);
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material;
    }

    public class Sprite : Object { }

    public class SpriteRenderer : Renderer
    {
        public Color color = new Color(1, 1, 1);
        public Sprite sprite;
    }

    public class TrailRenderer : Renderer
    {
        public Color startColor, endColor;
    }

    public class LineRenderer : Renderer
    {
        public Color startColor, endColor;
        public Gradient colorGradient = new Gradient();
        Vector3[] points = new Vector3[0];

        public int positionCount
        {
            get => points.Length;
            set => Array.Resize(ref points, value);
        }

        public void SetPositions(Vector3[] positions)
        {
            Array.Copy(positions, points, Math.Min(positions.Length, points.Length));
        }

        /// <summary>Host: reads a point back.</summary>
        public Vector3 GetPosition(int index) => points[index];
    }

    public class Gradient
    {
        GradientAlphaKey[] keys = { new GradientAlphaKey { alpha = 1 }, new GradientAlphaKey { alpha = 1 } };

        /// <summary>A copy of the two keys; setting it keeps a copy of the given keys.</summary>
        public GradientAlphaKey[] alphaKeys { get => (GradientAlphaKey[])keys.Clone(); set => keys = (GradientAlphaKey[])value.Clone(); }
    }

    public struct GradientAlphaKey
    {
        public float alpha;
    }

    public class Shader : Object
    {
        internal static readonly Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();
        static readonly Dictionary<string, int> ids = new Dictionary<string, int>();

        /// <summary>Host: makes a shader that Find then knows.</summary>
        public Shader(string name)
        {
            this.name = name;
            shaders[name] = this;
        }

        public static Shader Find(string name) => shaders.TryGetValue(name, out var shader) ? shader : null;

        public static int PropertyToID(string name)
        {
            lock (ids)
            {
                if (!ids.TryGetValue(name, out int id))
                    ids[name] = id = ids.Count + 1;
                return id;
            }
        }
    }

    public class Material : Object
    {
        public readonly Shader shader;
        readonly Dictionary<int, float> floats = new Dictionary<int, float>();

        public Material(Shader shader) => this.shader = shader;

        public void SetFloat(int nameID, float value) => floats[nameID] = value;

        /// <summary>Host: reads a value back.</summary>
        public float GetFloat(int nameID) => floats.TryGetValue(nameID, out float value) ? value : 0;
    }

    public class AudioSource : Behaviour
    {
        public bool mute;
        public bool isPlaying { get; private set; }

        /// <summary>
        /// In this stub isPlaying stays true once Play is called, whether or not a clip is set. In
        /// Unity it turns false when the clip ends, and Play does nothing without a clip.
        /// </summary>
        public void Play() => isPlaying = true;
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, int> integers = new Dictionary<string, int>();
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetInteger(string name, int value) => integers[name] = value;
        public void SetBool(string name, bool value) => bools[name] = value;

        /// <summary>Host: reads a parameter back.</summary>
        public int GetInteger(string name) => integers.TryGetValue(name, out int value) ? value : 0;

        /// <summary>Host: reads a parameter back.</summary>
        public bool GetBool(string name) => bools.TryGetValue(name, out bool value) && value;
    }

    public class CanvasRenderer : Component
    {
        float alpha = 1;

        public void SetAlpha(float alpha) => this.alpha = alpha;

        /// <summary>Host: reads the alpha back.</summary>
        public float GetAlpha() => alpha;
    }
}
