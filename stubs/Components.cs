// Stand-in for the Unity engine: the built-in components the scripts in src/ use (rendering,
// camera, 2D physics, audio, animation) and the assets they refer to. Plain versions; see README.md.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Sprite : Object { }

    public class Renderer : Behaviour
    {
        public string sortingLayerName = "Default";

        /// <summary>A unit square at the object's position, scaled by its world scale.</summary>
        public Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return new Bounds(transform.position, new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)));
            }
        }

        /// <summary>Enabled, on an active object, and inside the main camera's view.</summary>
        public bool isVisible
        {
            get
            {
                Camera cam = Camera.main;
                return enabled && go.activeInHierarchy && cam != null && cam.ViewBounds().Intersects(bounds);
            }
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class MeshRenderer : Renderer { }

    public class TextMesh : Component
    {
        public string text;
    }

    public class Canvas : Behaviour
    {
        public int sortingOrder;
    }

    /// <summary>An orthographic camera; the main one is the first enabled camera tagged MainCamera.</summary>
    public class Camera : Behaviour
    {
        public bool orthographic = true;
        public float orthographicSize = 5f;

        public int pixelWidth { get { return Screen.width; } }
        public int pixelHeight { get { return Screen.height; } }

        public static Camera main
        {
            get
            {
                foreach (GameObject go in Engine.LiveObjects())
                    if (go.activeInHierarchy && go.tag == "MainCamera")
                    {
                        Camera cam = go.GetComponent<Camera>();
                        if (cam != null && cam.enabled) return cam;
                    }
                return null;
            }
        }

        private float HalfWidth { get { return orthographicSize * pixelWidth / pixelHeight; } }

        /// <summary>Screen pixels (origin bottom left) to world units; z is the distance in front of the camera.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 c = transform.position;
            return new Vector3(
                c.x + (position.x / pixelWidth * 2f - 1f) * HalfWidth,
                c.y + (position.y / pixelHeight * 2f - 1f) * orthographicSize,
                c.z + position.z);
        }

        internal Bounds ViewBounds()
        {
            return new Bounds(transform.position, new Vector3(HalfWidth * 2f, orthographicSize * 2f, 0f));
        }
    }

    /// <summary>Each fixed step moves the body by its velocity; AddForce changes the velocity over one step.</summary>
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float mass = 1f;

        public void AddForce(Vector2 force) { velocity += force * (Time.fixedDeltaTime / mass); }
    }

    public class Collider2D : Behaviour
    {
        public Vector2 offset;

        internal virtual Bounds WorldBounds()
        {
            return new Bounds(transform.position + (Vector3)offset, Vector3.zero);
        }
    }

    /// <summary>A box trigger; overlapping another enabled collider sends OnTriggerEnter2D to both objects.</summary>
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1f, 1f);

        internal override Bounds WorldBounds()
        {
            Vector3 s = transform.lossyScale;
            return new Bounds(transform.position + (Vector3)offset, new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y), 0f));
        }
    }

    public class AudioClip : Object
    {
        public readonly float length;

        /// <summary>For the host: a silent clip of the given length in seconds.</summary>
        public AudioClip(string name, float length) { this.name = name; this.length = length; }
    }

    /// <summary>Plays a clip: isPlaying stays true until Stop or until the clip's length has played.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float maxDistance = 500f;
        public float time;
        [NonSerialized] private bool playing;

        public bool isPlaying { get { return playing; } }

        public void Play()
        {
            time = 0f;
            playing = clip != null;
        }

        public void Stop() { playing = false; }

        internal void Advance(float seconds)
        {
            if (!playing || AudioListener.pause) return;
            time += seconds;
            if (time >= clip.length) playing = false;
        }
    }

    public static class AudioListener
    {
        public static float volume = 1f;
        public static bool pause;
    }

    /// <summary>Keeps the triggers, values and state it was given so that a run can read them.</summary>
    public class Animator : Behaviour
    {
        [NonSerialized] public readonly List<string> triggers = new List<string>();
        [NonSerialized] public string state;
        [NonSerialized] private readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        public string lastTrigger { get { return triggers.Count == 0 ? null : triggers[triggers.Count - 1]; } }

        public void SetTrigger(string name) { triggers.Add(name); }

        public void SetFloat(string name, float value) { floats[name] = value; }

        public float GetFloat(string name) { float v; return floats.TryGetValue(name, out v) ? v : 0f; }

        public void Play(string stateName) { state = stateName; }
    }

    public class AsyncOperation
    {
        public bool isDone { get; internal set; }
    }
}
