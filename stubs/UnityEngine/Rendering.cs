// Stand-in for Unity's camera, rendering, animation and audio types.
// Nothing is drawn or heard: these keep the state the game sets and reads back.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Screen
    {
        public static int width
        {
            get { return 1920; }
        }

        /// <summary>
        /// Fixed at 1920 in this stub, where Unity gives the current window's width in pixels; with
        /// the fixed height of 1080, every aspect and screen conversion here works at 16:9.
        /// </summary>
        public static int height
        {
            get { return 1080; }
        }
    }

    // An orthographic camera looking along +z, without rotation.
    public class Camera : Behaviour
    {
        public float orthographicSize { get; set; } = 5;

        public float aspect
        {
            get { return (float)Screen.width / Screen.height; }
        }

        // The first enabled Camera on an active object tagged MainCamera.
        public static Camera main
        {
            get
            {
                foreach (GameObject go in Engine.Objects)
                {
                    if (go != null && go.activeInHierarchy && go.CompareTag("MainCamera"))
                    {
                        Camera cam = go.GetComponent<Camera>();
                        if (cam != null && cam.enabled)
                        {
                            return cam;
                        }
                    }
                }
                return null;
            }
        }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 c = transform.position;
            float h = orthographicSize * 2;
            float w = h * aspect;
            return new Vector3((position.x - c.x) / w + 0.5f, (position.y - c.y) / h + 0.5f, position.z - c.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            Vector3 c = transform.position;
            float h = orthographicSize * 2;
            float w = h * aspect;
            return new Vector3(c.x + (position.x - 0.5f) * w, c.y + (position.y - 0.5f) * h, c.z + position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 v = WorldToViewportPoint(position);
            return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return ViewportToWorldPoint(new Vector3(position.x / Screen.width, position.y / Screen.height, position.z));
        }

        public Ray ScreenPointToRay(Vector3 pos)
        {
            Vector3 origin = ScreenToWorldPoint(new Vector3(pos.x, pos.y, 0));
            return new Ray(origin, new Vector3(0, 0, 1));
        }
    }

    public class Shader : Object
    {
        public bool isSupported
        {
            // Always true in this stub, where Unity reports whether the shader can run on the
            // current graphics hardware.
            get { return true; }
        }

        // No shader files exist: a blank shader carrying the name.
        public static Shader Find(string name)
        {
            // Unity's Shader.Find returns null for a name it can't find; here any name, known or
            // not, gives a new shader.
            Shader shader = new Shader();
            shader.name = name;
            return shader;
        }
    }

    public class Material : Object
    {
        private readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        private readonly Dictionary<string, Vector4> vectors = new Dictionary<string, Vector4>();

        public Shader shader { get; set; }

        public Material(Shader shader)
        {
            this.shader = shader;
        }

        public void SetFloat(string name, float value)
        {
            floats[name] = value;
        }

        public void SetVector(string name, Vector4 value)
        {
            vectors[name] = value;
        }
    }

    public class Texture : Object
    {
    }

    public class RenderTexture : Texture
    {
    }

    public static class Graphics
    {
        // There is no screen: nothing is drawn.
        public static void Blit(Texture source, RenderTexture dest)
        {
        }

        public static void Blit(Texture source, RenderTexture dest, Material mat)
        {
        }
    }

    public class Renderer : Component
    {
        private Material mat;

        // Like Unity, a renderer always has a material of its own.
        public Material material
        {
            get
            {
                if (mat == null)
                {
                    mat = new Material(Shader.Find("Sprites/Default"));
                }
                return mat;
            }
            set { mat = value; }
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = new Color(1, 1, 1, 1);
    }

    public struct AnimatorStateInfo
    {
        private readonly string state;

        public float normalizedTime { get; }

        internal AnimatorStateInfo(string state, float normalizedTime)
        {
            this.state = state;
            this.normalizedTime = normalizedTime;
        }

        public bool IsName(string name)
        {
            return state == name;
        }
    }

    // There are no clips: every state lasts 1 s at speed 1.
    public class Animator : Behaviour
    {
        private string state;
        private float startTime;   // normalized time reached at 'since'
        private float since;
        private float rate = 1;

        public string CurrentState
        {
            get { return state; }
        }

        public float speed
        {
            get { return rate; }
            set
            {
                startTime = NormalizedTime;
                since = Time.time;
                rate = value;
            }
        }

        private float NormalizedTime
        {
            get { return startTime + (Time.time - since) * rate; }
        }

        public void Play(string stateName)
        {
            Play(stateName, -1, 0);
        }

        public void Play(string stateName, int layer, float normalizedTime)
        {
            state = stateName;
            startTime = float.IsInfinity(normalizedTime) ? 0 : normalizedTime;
            since = Time.time;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo(state, NormalizedTime);
        }
    }

    // Nothing is heard; a clip plays for its length, or until Stop when it loops.
    public class AudioSource : Behaviour
    {
        private bool playing;
        private float playedAt;

        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1;
        public bool loop { get; set; }
        public float pitch { get; set; } = 1;

        public bool isPlaying
        {
            // Pitch is not taken into account: the clip counts as playing for its full length in
            // real time, while Unity plays it faster or slower with pitch.
            get { return playing && clip != null && (loop || Time.realtimeSinceStartup - playedAt < clip.length); }
        }

        public void Play()
        {
            playing = true;
            playedAt = Time.realtimeSinceStartup;
        }

        public void Stop()
        {
            playing = false;
        }
    }
}
