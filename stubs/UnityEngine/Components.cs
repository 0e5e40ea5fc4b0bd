// Stand-in for the engine's built-in components and assets: screen-space GUI textures and texts,
// renderers, materials, textures, the camera, animation and sound (state kept so it can be read
// back, each play logged one line), and the plain physics parts moved and tested in Host.cs.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Texture : Object
    {
        public int width = 64, height = 64;
    }

    public class Texture2D : Texture { }

    public class Material : Object
    {
        public Color color = Color.white;
        public Texture mainTexture;
    }

    public class AnimationClip : Object
    {
        public float length = 1;
    }

    public class AudioClip : Object { }

    // A texture drawn in screen space: transform.position is its place as a share of the screen,
    // localScale a size as a share of the screen, and pixelInset a pixel offset and size on top.
    public class GUITexture : Behaviour
    {
        public Texture texture;
        public Rect pixelInset;
        public Color color = Color.white;

        public Rect GetScreenRect()
        {
            Vector3 p = transform.position, s = transform.localScale;
            float w = Screen.width, h = Screen.height;
            return new Rect(p.x * w - s.x * w / 2 + pixelInset.x, p.y * h - s.y * h / 2 + pixelInset.y,
                s.x * w + pixelInset.width, s.y * h + pixelInset.height);
        }

        public Rect GetScreenRect(Camera camera) => GetScreenRect();
        public bool HitTest(Vector3 screenPosition) => GetScreenRect().Contains(screenPosition);
    }

    public class GUIText : Behaviour
    {
        public string text = "";
        public Color color = Color.white;
    }

    public class TextMesh : Component
    {
        public string text = "";
    }

    public class Renderer : Behaviour
    {
        public Material material = new Material();
    }

    public class SpriteRenderer : Renderer { }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;

        // The enabled camera tagged MainCamera.
        public static Camera main
        {
            get
            {
                foreach (GameObject g in Host.SceneObjects())
                {
                    Camera c = g.GetComponent<Camera>();
                    if (g.tag == "MainCamera" && g.activeInHierarchy && c != null && c.enabled) return c;
                }
                return null;
            }
        }
    }

    public class AnimationState
    {
        public float speed = 1;
    }

    public class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        string playing;

        public AnimationState this[string clipName]
        {
            get
            {
                if (!states.TryGetValue(clipName, out AnimationState state)) states[clipName] = state = new AnimationState();
                return state;
            }
        }

        public void Play(string clipName) => playing = clipName;
        public void CrossFade(string clipName) => playing = clipName;
        public void CrossFade(string clipName, float fadeLength) => playing = clipName;
        public bool IsPlaying(string clipName) => enabled && playing == clipName;
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetInteger(string name, int value) => ints[name] = value;
        public int GetInteger(string name) => ints.TryGetValue(name, out int v) ? v : 0;
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out bool v) && v;
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool isPlaying { get; private set; }

        public void PlayOneShot(AudioClip oneShot) => Debug.Log("Sound: " + (oneShot == null ? "(none)" : oneShot.name));

        public void Play()
        {
            isPlaying = true;
            Debug.Log("Sound: " + (clip == null ? "(none)" : clip.name) + (loop ? " (loop)" : ""));
        }

        public void Stop() => isPlaying = false;
    }

    public enum ForceMode { Impulse }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1;
        public float drag;
        public bool isKinematic;
        public bool useGravity = true;

        public void AddForce(Vector3 force, ForceMode mode) => velocity += force / mass;
    }

    // A sphere of radius around its object's position.
    public class Collider : Behaviour
    {
        public bool isTrigger;
        public float radius = 0.5f;

        // The Rigidbody on the collider's object or the nearest one above it.
        internal Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody body = t.gameObject.rigidbody;
                    if (body != null) return body;
                }
                return null;
            }
        }
    }

    public class Collision
    {
        public Collider collider;
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
    }
}
