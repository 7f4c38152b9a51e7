// Stand-in for the Unity engine: camera, sprites, 2D bodies and triggers, layers, sound and UI rect
// components, with plain arithmetic and no renderer, audio output or physics engine.
using System;

namespace UnityEngine
{
    /// <summary>
    /// An orthographic camera looking down z; the view's width follows the screen's aspect.
    /// </summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public float nearClipPlane = 0.3f;

        public static Camera main => GameObject.FindWithTag("MainCamera")?.GetComponent<Camera>();

        public float aspect => (float)Screen.width / Screen.height;

        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3((p.x - c.x) / (2 * orthographicSize * aspect) + 0.5f, (p.y - c.y) / (2 * orthographicSize) + 0.5f, p.z - c.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 v)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (v.x - 0.5f) * 2 * orthographicSize * aspect, c.y + (v.y - 0.5f) * 2 * orthographicSize, c.z + v.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 v = WorldToViewportPoint(p);
            return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 s) => ViewportToWorldPoint(new Vector3(s.x / Screen.width, s.y / Screen.height, s.z));
    }

    /// <summary>
    /// Art is a blank placeholder: a sprite is a name and a size in world units.
    /// </summary>
    public class Sprite : Object
    {
        public readonly Vector2 size;

        public Sprite(string name, float width, float height)
        {
            this.name = name;
            size = new Vector2(width, height);
        }
    }

    public abstract class Renderer : Component
    {
        public abstract Bounds bounds { get; }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;

        public override Bounds bounds
        {
            get
            {
                Vector3 scale = transform.lossyScale;
                return new Bounds(transform.position, new Vector3(sprite.size.x * Math.Abs(scale.x), sprite.size.y * Math.Abs(scale.y), 0));
            }
        }
    }

    public enum RigidbodyType2D
    {
        Dynamic,
        Kinematic,
        Static
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public RigidbodyType2D bodyType = RigidbodyType2D.Dynamic;
    }

    /// <summary>
    /// A trigger the size of its object's renderer.
    /// </summary>
    public class Collider2D : Behaviour
    {
        internal bool Touches(Collider2D other)
        {
            Renderer mine = GetComponent<Renderer>(), theirs = other.GetComponent<Renderer>();
            if (mine == null || theirs == null)
            {
                return false;
            }
            Bounds a = mine.bounds, b = theirs.bounds;
            return Math.Abs(a.center.x - b.center.x) < a.extents.x + b.extents.x && Math.Abs(a.center.y - b.center.y) < a.extents.y + b.extents.y;
        }
    }

    public struct LayerMask
    {
        public static int NameToLayer(string layerName) => Array.IndexOf(Host.Layers, layerName);
    }

    public class AudioClip : Object
    {
        public AudioClip(string name)
        {
            this.name = name;
        }
    }

    /// <summary>
    /// Plays nothing: each clip it is asked to play is recorded in Host.Sounds.
    /// </summary>
    public class AudioSource : Behaviour
    {
        private float sourceVolume = 1f;
        public AudioClip clip;

        public float volume
        {
            get => sourceVolume;
            set => sourceVolume = Mathf.Clamp(value, 0f, 1f);
        }

        public void Play() => Host.Sounds.Add(clip.name);

        public void PlayOneShot(AudioClip oneShot) => Host.Sounds.Add(oneShot.name);
    }

    public class RectTransform : Component
    {
        public Vector2 pivot;
        public Vector2 sizeDelta;
    }
}
