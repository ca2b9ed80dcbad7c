// Stand-in for Unity's built-in components and assets (UnityEngine, UnityEngine.U2D): values the scripts set and read,
// with no physics simulation, rendering or sound output.
using System.Linq;

namespace UnityEngine
{
    /// <summary>A blank placeholder sprite, named for what it shows.</summary>
    public class Sprite : Object
    {
        public Sprite(string name) => this.name = name;
    }

    /// <summary>A silent placeholder clip, named for what it plays.</summary>
    public class AudioClip : Object
    {
        public AudioClip(string name) => this.name = name;
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
        public bool flipX, flipY;
    }

    public enum RigidbodyType2D { Dynamic, Kinematic, Static }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public RigidbodyType2D bodyType;
        public float angularVelocity;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Rigidbody2D attachedRigidbody => GetComponentInParent<Rigidbody2D>();
    }

    public class BoxCollider2D : Collider2D { }

    public class CircleCollider2D : Collider2D { }

    public class Collision2D
    {
        public Collision2D(Collider2D other) => collider = other;
        public Collider2D collider { get; }
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = clip != null;
        public void Stop() => isPlaying = false;
        public void PlayOneShot(AudioClip oneShot) { }
    }

    public class Animator : Behaviour
    {
        /// <summary>Stand-in only: the last trigger set, in place of a state machine.</summary>
        public string lastTrigger;
        public void SetTrigger(string name) => lastTrigger = name;
    }

    public class Camera : Behaviour
    {
        public static Camera main => FindObjectsOfType<Camera>().FirstOrDefault(c => c.CompareTag("MainCamera"));
    }
}

namespace UnityEngine.U2D
{
    public class SpriteAtlas : Object
    {
        readonly Sprite[] sprites;
        public SpriteAtlas(params Sprite[] sprites) => this.sprites = sprites;
        public int spriteCount => sprites.Length;

        public int GetSprites(Sprite[] result)
        {
            int n = System.Math.Min(result.Length, sprites.Length);
            for (int i = 0; i < n; i++)
                result[i] = new Sprite(sprites[i].name + "(Clone)");
            return n;
        }
    }
}
