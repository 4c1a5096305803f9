// Stand-in for the Unity engine, not the engine itself: rendering, sound, lights, camera,
// animation, particles and physics components as plain state that the host can show. Nothing is
// drawn or heard, and no physics runs; the host delivers contacts.
namespace UnityEngine
{
    public class Texture : Object { }
    public class Texture2D : Texture { }
    public class Sprite : Object { }
    public class AudioClip : Object { }

    public class MovieTexture : Texture
    {
        public AudioClip audioClip;
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class Material : Object
    {
        public Vector2 mainTextureOffset;
        public Texture mainTexture;
        public readonly System.Collections.Generic.Dictionary<string, object> values = new System.Collections.Generic.Dictionary<string, object>();
        public void SetFloat(string property, float value) { values[property] = value; }
        public void SetColor(string property, Color value) { values[property] = value; }
        internal Material Copy()
        {
            var m = new Material { name = name, mainTextureOffset = mainTextureOffset, mainTexture = mainTexture };
            foreach (var kv in values) m.values[kv.Key] = kv.Value;
            return m;
        }
    }

    public class Renderer : Component
    {
        Material own;
        public bool enabled = true;
        public string sortingLayerName = "Default";
        public int sortingOrder;
        public Material material
        {
            get { return own ?? (own = new Material { name = name }); }
            set { own = value; }
        }
        internal override Component Clone()
        {
            var copy = (Renderer)base.Clone();
            copy.own = own?.Copy();
            return copy;
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float pitch = 1, volume = 1;
        public bool isPlaying { get; private set; }
        /// <summary>The last one-shot, heard until Stop; isPlaying is only the clip's, as in the engine.</summary>
        public AudioClip oneShot { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; oneShot = null; }
        /// <summary>
        /// volumeScale is ignored in this stub; Unity plays the one-shot at the source's volume
        /// times volumeScale.
        /// </summary>
        public void PlayOneShot(AudioClip shot, float volumeScale = 1f) { oneShot = shot; }
    }

    public static class AudioListener
    {
        public static bool pause { get; set; }
        public static float volume { get; set; } = 1;
    }

    public class Light : Behaviour
    {
        public Color color = Color.white;
        public float intensity = 1;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
    }

    public class Canvas : Behaviour { }

    public class Animation : Behaviour { }

    public class Animator : Behaviour
    {
        public readonly System.Collections.Generic.List<string> triggers = new System.Collections.Generic.List<string>();
        /// <summary>
        /// Triggers only pile up in this list; in Unity a set trigger is a parameter that resets
        /// once a transition consumes it.
        /// </summary>
        public void SetTrigger(string name) { triggers.Add(name); }
    }

    public class ParticleSystem : Component
    {
        public bool enableEmission = true;
        public float playbackSpeed = 1;
    }

    public class Rigidbody2D : Component
    {
        public bool isKinematic;
        public Vector2 force;
        public void AddForce(Vector2 f) { force += f; }
    }

    public class Collider2D : Behaviour { }
    public class BoxCollider2D : Collider2D { }
    public class Collider : Behaviour { }

    public class Collision2D
    {
        public Collision2D(GameObject other) { gameObject = other; }
        public GameObject gameObject { get; private set; }
        public Transform transform { get { return gameObject.transform; } }
    }
}
