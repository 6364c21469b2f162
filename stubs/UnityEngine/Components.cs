// Stand-in for UnityEngine's built-in components and assets: physics bodies and colliders (not
// simulated), renderers and materials, textures and sprites, the camera, audio, animation and
// particles, and the U2D sprite atlas. No art, no sound, no rendering.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public bool useGravity = true;
        public bool isKinematic;
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider { }

    public class Material : Object
    {
        public Color color = Color.white;
        public Material() { }
        public Material(Material source) { color = source.color; name = source.name; }
        public void SetColor(string propertyName, Color value) => color = value;
    }

    /// <summary>Reading material gives the renderer its own copy of the shared one, as in the engine.</summary>
    public class Renderer : Component
    {
        public Material sharedMaterial;
        bool ownMaterial;

        public Material material
        {
            get
            {
                if (!ownMaterial && sharedMaterial != null)
                {
                    sharedMaterial = new Material(sharedMaterial) { name = sharedMaterial.name + " (Instance)" };
                    ownMaterial = true;
                }
                return sharedMaterial;
            }
            set { sharedMaterial = value; ownMaterial = false; }
        }
    }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) =>
            new Sprite { texture = texture, rect = rect, name = texture.name };
    }

    /// <summary>A plain perspective from its transform: field of view 60, portrait aspect.</summary>
    public class Camera : Behaviour
    {
        public Color backgroundColor;
        public float fieldOfView = 60;
        public float aspect = 9f / 16f;

        float HalfHeight => (float)System.Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            var p = transform.InverseTransformPoint(position);
            if (p.z == 0) return new Vector3(0.5f, 0.5f, 0);
            return new Vector3(0.5f + p.x / (2 * HalfHeight * aspect * p.z), 0.5f + p.y / (2 * HalfHeight * p.z), p.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            float z = position.z;
            var local = new Vector3((position.x - 0.5f) * 2 * HalfHeight * aspect * z, (position.y - 0.5f) * 2 * HalfHeight * z, z);
            return transform.TransformPoint(local);
        }
    }

    /// <summary>A clip without samples: Create makes a blank clip of the given length.</summary>
    public class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, length = (float)lengthSamples / frequency };
    }

    /// <summary>Play sets isPlaying until Stop or, unless looping, until the clip's length has passed.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1;
        float endTime = -1;

        public bool isPlaying => endTime >= 0 && (loop || Time.time < endTime);

        public void Play() => endTime = clip == null ? -1 : Time.time + clip.length;
        public void Stop() => endTime = -1;
    }

    /// <summary>A clip without curves: its length is 0.</summary>
    public class AnimationClip : Object { }

    /// <summary>
    /// A name without a clip does not play: Play returns false and nothing is playing. A clip added
    /// with AddClip is blank: it plays until the next frame, when the engine's animation step ends it.
    /// </summary>
    public class Animation : Behaviour
    {
        [SerializeField] List<string> clipNames = new List<string>();
        string playing;
        int playFrame;

        public void AddClip(AnimationClip clip, string newName) => clipNames.Add(newName);

        public bool Play(string animation)
        {
            if (!clipNames.Contains(animation)) return false;
            playing = animation;
            playFrame = Time.frameCount;
            return true;
        }

        public bool IsPlaying(string name) => name == playing && Time.frameCount == playFrame;
        public void Stop() => playing = null;
    }

    public class Animator : Behaviour
    {
        public void SetTrigger(string name) { }
    }

    public class ParticleSystem : Component
    {
        public float startSize = 1;
        public Color startColor = Color.white;
    }
}

namespace UnityEngine.U2D
{
    /// <summary>An atlas holds the sprites placed in it; GetSprites hands out clones, as the engine does.</summary>
    public class SpriteAtlas : Object
    {
        public List<Sprite> sprites = new List<Sprite>();
        public int spriteCount => sprites.Count;

        public int GetSprites(Sprite[] result)
        {
            for (int i = 0; i < result.Length && i < sprites.Count; i++)
                result[i] = new Sprite { name = sprites[i].name + "(Clone)" };
            return sprites.Count;
        }
    }
}
