// Stand-in for Unity's engine: the built-in components and assets that the game uses (no rendering, no physics).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Texture2D : Object
    {
        Texture2D() { }
        public static Texture2D whiteTexture { get; } = new Texture2D();
    }

    public class Sprite : Object
    {
        Sprite() { }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite();
    }

    public class Mesh : Object
    {
        Vector3[] points = new Vector3[0];
        public Vector3[] vertices { get => (Vector3[])points.Clone(); set => points = (Vector3[])value.Clone(); }
        public void RecalculateNormals() { }
    }

    public class MeshFilter : Component
    {
        Mesh current;
        public Mesh mesh { get => current ??= new Mesh(); set => current = value; }
    }

    public class SpriteRenderer : Component
    {
        Sprite current;
        public Sprite sprite
        {
            get => current;
            set { if (value == current) return; current = value; Engine.Say(gameObject, name + ": " + value?.name); }
        }
    }

    public class RenderTexture : Object
    {
        public RenderTexture(int width, int height, int depth) { }
        public void Release() { }
    }

    public class CanvasGroup : Behaviour
    {
        public bool interactable { get; set; } = true;
        public bool blocksRaycasts { get; set; } = true;
        public float alpha { get; set; } = 1;
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class BoxCollider : Collider
    {
    }

    public enum ForceMode
    {
        Force = 0,
        Acceleration = 5,
        Impulse = 1,
        VelocityChange = 2
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public bool useGravity { get; set; } = true;
        public float mass { get; set; } = 1;

        public void AddForce(Vector3 force, ForceMode mode)
        {
            // Force and Acceleration leave velocity unchanged here, while Unity applies them over
            // the physics step.
            if (mode == ForceMode.Impulse) velocity += force / mass;
            else if (mode == ForceMode.VelocityChange) velocity += force;
        }
    }

    public class Collision
    {
        internal Collision(GameObject other, Collider otherCollider) { gameObject = other; collider = otherCollider; }
        public GameObject gameObject { get; }
        public Transform transform => gameObject.transform;
        public Collider collider { get; }
    }

    public sealed class AnimationState
    {
        internal AnimationState() { }
        public float time { get; set; }
        public float speed { get; set; } = 1;
    }

    public class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        string playing;

        public AnimationState this[string name] => states.TryGetValue(name, out var s) ? s : states[name] = new AnimationState();

        public bool Play(string animation)
        {
            // This returns true even for a name with no clip, whereas Unity returns false when the
            // animation cannot be played.
            Begin(animation);
            return true;
        }

        public void CrossFade(string animation) => Begin(animation);
        public void Stop() => playing = null;
        public bool IsPlaying(string name) => playing != null && playing == name;

        void Begin(string animation)
        {
            _ = this[animation];
            playing = animation;
            Engine.Say(gameObject, name + " plays " + animation);
        }
    }

    public class Animator : Behaviour
    {
        public void Play(string stateName) => Engine.Say(gameObject, name + " plays " + stateName);
        /// <summary>
        /// The layer and normalizedTime arguments are ignored, and CrossFade below switches states
        /// without blending.
        /// </summary>
        public void Play(string stateName, int layer, float normalizedTime) => Play(stateName);
        public void CrossFade(string stateName, float normalizedTransitionDuration) => Play(stateName);
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            Engine.Say(gameObject, name + " bursts");
        }

        public void Stop() => isPlaying = false;
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            Engine.Say(gameObject, name + " sounds");
        }

        public void Stop() => isPlaying = false;
    }
}
