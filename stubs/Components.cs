// Stand-in for Unity's built-in components: Camera (orthographic, 1920x1080), 2D and 3D colliders
// with their bounds, Physics2D overlap queries, Rigidbody2D, and what only shows (Animation,
// Animator, AudioSource, ParticleSystem, SpriteRenderer), each printing one line when it acts (an
// Animator's clip does to the scene only what the player's scene gives it to do).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public float aspect => Screen.width / (float)Screen.height;
        public static Camera main => Engine.AllObjects().Where(g => g.tag == "MainCamera" && g.activeInHierarchy)
            .Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

        /// <summary>
        /// A plain orthographic mapping that ignores the camera's rotation, viewport rect and any
        /// perspective projection, unlike Unity's camera.
        /// </summary>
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
        public Vector3 ScreenToWorldPoint(Vector3 s) => ViewportToWorldPoint(new Vector3(s.x / Screen.width, s.y / Screen.height, s.z));
        public Vector3 WorldToScreenPoint(Vector3 p) { var v = WorldToViewportPoint(p); return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z); }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1920x1080 in this stub, whereas Unity reports the real display size.
        /// </summary>
        public static int width => 1920;
        public static int height => 1080;
    }

    public class Collider2D : Behaviour
    {
        public Vector2 size = Vector2.one;
        public Bounds bounds
        {
            // Bounds are size times lossy scale, centred on the transform, with no collider offset
            // or rotation, unlike Unity.
            get { var s = transform.lossyScale; return new Bounds(transform.position, new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y), 0)); }
        }
    }

    public sealed class BoxCollider2D : Collider2D { }

    public class Collider : Component
    {
        public bool enabled = true;
        public Vector3 size = Vector3.one;
        public Bounds bounds
        {
            get { var s = transform.lossyScale; return new Bounds(transform.position, new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y), Math.Abs(size.z * s.z))); }
        }
    }

    public sealed class BoxCollider : Collider { }

    public enum ForceMode2D { Force, Impulse }

    public sealed class Rigidbody2D : Component
    {
        /// <summary>
        /// Does nothing in this stub; Unity applies the force to the body.
        /// </summary>
        public void AddForce(Vector2 force, ForceMode2D mode) { }
    }

    public static class Physics2D
    {
        static IEnumerable<Collider2D> Colliders() => Engine.AllObjects().Where(g => g.activeInHierarchy)
            .SelectMany(g => g.components.OfType<Collider2D>()).Where(c => c.enabled);
        public static Collider2D OverlapPoint(Vector2 point) => Colliders().FirstOrDefault(c => c.bounds.ContainsXY(point));
        public static Collider2D OverlapCircle(Vector2 point, float radius) => Colliders().FirstOrDefault(c => c.bounds.ContainsXY(point, radius));
    }

    static class Show
    {
        internal static void Line(Component c, string kind, string what)
        {
            if (c.gameObject.live) Engine.Print($"[{kind}] {c.name}" + (what == null ? "" : ": " + what));
        }
    }

    public sealed class AnimationClip : Object
    {
        public float length;
        public AnimationClip(string name, float length) { this.name = name; this.length = length; }
    }

    public sealed class AnimationState
    {
        public float normalizedTime;
        public float speed = 1f;
        public float length;
    }

    public sealed class Animation : Behaviour
    {
        Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        public void AddClip(AnimationClip clip, string newName) => states[newName] = new AnimationState { length = clip.length };
        public AnimationState this[string name] => states.TryGetValue(name, out var s) ? s : null;
        public bool Play(string animation) => Run(animation);
        public void CrossFade(string animation) => Run(animation);
        /// <summary>
        /// Only checks that the state exists and prints. normalizedTime and speed are stored but
        /// never advance, and no clip moves anything, unlike Unity.
        /// </summary>
        bool Run(string clip)
        {
            if (!states.ContainsKey(clip)) { Engine.Print($"[error] The animation state {clip} could not be played because it couldn't be found! ({name})"); return false; }
            Show.Line(this, "anim", clip);
            return true;
        }
        internal override void CopyStateFrom(Component src) =>
            states = ((Animation)src).states.ToDictionary(p => p.Key, p => new AnimationState { length = p.Value.length, speed = p.Value.speed, normalizedTime = p.Value.normalizedTime });
    }

    public sealed class Animator : Behaviour
    {
        public float speed = 1f;
        /// <summary>What the played clip does to the scene, set by the player's scene.</summary>
        public Action<string> played;
        public void Play(string stateName, int layer, float normalizedTime) { Show.Line(this, "anim", stateName); played?.Invoke(stateName); }
    }

    public sealed class AudioClip : Object
    {
        public float length;
        public AudioClip(string name, float length) { this.name = name; this.length = length; }
    }

    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool mute;
        public float pitch = 1f;
        public float volume = 1f;
        public void Play() { if (clip != null) Sound(clip); }
        public void PlayOneShot(AudioClip c)
        {
            if (c == null) Engine.Print($"[error] PlayOneShot was called with a null AudioClip. ({name})");
            else Sound(c);
        }
        void Sound(AudioClip c) { if (!mute && enabled && gameObject.activeInHierarchy) Show.Line(this, "audio", c.name); }
    }

    public sealed class ParticleSystem : Component
    {
        public void Play() => Show.Line(this, "particles", null);
        public void Emit(int count) => Show.Line(this, "particles", null);
    }

    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    public class Texture : Object
    {
        public Texture(string name) { this.name = name; }
    }

    public sealed class SpriteRenderer : Component
    {
        public bool enabled = true;
        public Color color = Color.white;
        public Sprite sprite;
        public int sortingOrder;
    }

    public static class Resources
    {
        /// <summary>
        /// Always null in this stub, whereas Unity loads the asset at that path under a Resources
        /// folder.
        /// </summary>
        public static Object Load(string path) => null;
    }
}
