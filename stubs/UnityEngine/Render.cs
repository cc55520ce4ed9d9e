// Stand-in for the Unity engine (UnityEngine): renderers, materials, cameras, lights, animators, particles, textures, fog and GUI.
using System.Collections.Generic;

namespace UnityEngine
{
    // Every shader name exists here; a shader only gives its name to the materials made with it.
    public class Shader : Object
    {
        public static Shader Find(string name)
        {
            Shader shader = new Shader();
            shader.name = name;
            return shader;
        }
    }

    public class Material : Object
    {
        public Color color = Color.white;
        public int renderQueue = 2000;
        internal Renderer _owner;

        public Material(Shader shader)
        {
            name = shader.name;
        }

        public Material(Material source)
        {
            color = source.color;
            renderQueue = source.renderQueue;
            name = source.name;
        }
    }

    // sharedMaterials are the materials as assigned. The first read of material or materials gives
    // this renderer its own copies in place of the shared ones, and those copies stay its own.
    public class Renderer : Component
    {
        [System.NonSerialized] internal bool _visible;

        public bool enabled = true;

        [SerializeField]
        private Material[] _materials = new Material[0];

        public Material[] sharedMaterials
        {
            get { return (Material[])_materials.Clone(); }
            set { _materials = (Material[])value.Clone(); }
        }

        // _materials is never handed out (the getters return copies), so it is changed in place.
        public Material[] materials
        {
            get
            {
                for (int i = 0; i < _materials.Length; i++)
                {
                    _materials[i] = Own(_materials[i]);
                }
                return sharedMaterials;
            }
            set { sharedMaterials = value; }
        }

        public Material material
        {
            get
            {
                if (_materials.Length == 0)
                {
                    return null;
                }
                _materials[0] = Own(_materials[0]);
                return _materials[0];
            }
            set
            {
                if (_materials.Length == 0)
                {
                    _materials = new Material[1];
                }
                _materials[0] = value;
            }
        }

        private Material Own(Material m)
        {
            if (m == null || m._owner == this)
            {
                return m;
            }
            Material copy = new Material(m);
            copy.name = m.name + " (Instance)";
            copy._owner = this;
            return copy;
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public bool orthographic;
        public float orthographicSize = 5f;
        public Rect rect = new Rect(0f, 0f, 1f, 1f);

        // The first enabled camera on an active object tagged "MainCamera", else the first enabled
        // camera on an active object.
        public static Camera main
        {
            get
            {
                Camera first = null;
                foreach (Camera camera in Object.FindObjectsOfType<Camera>())
                {
                    if (!camera.enabled)
                    {
                        continue;
                    }
                    if (camera.gameObject.CompareTag("MainCamera"))
                    {
                        return camera;
                    }
                    if (first == null)
                    {
                        first = camera;
                    }
                }
                return first;
            }
        }

        // The frame's render step, with no drawing: each active camera gets OnPreRender and
        // OnPostRender, and a renderer gets OnBecameVisible when a camera first sees its position and
        // OnBecameInvisible when none does any longer.
        internal static void Render()
        {
            List<Camera> cameras = new List<Camera>();
            foreach (Camera camera in Object.FindObjectsOfType<Camera>())
            {
                if (camera.enabled)
                {
                    cameras.Add(camera);
                    camera.gameObject.SendMessage("OnPreRender", SendMessageOptions.DontRequireReceiver);
                    camera.gameObject.SendMessage("OnPostRender", SendMessageOptions.DontRequireReceiver);
                }
            }
            foreach (Renderer renderer in Object.FindObjectsOfType<Renderer>())
            {
                bool visible = renderer.enabled && Seen(cameras, renderer.transform.position);
                if (visible != renderer._visible)
                {
                    renderer._visible = visible;
                    renderer.gameObject.SendMessage(visible ? "OnBecameVisible" : "OnBecameInvisible", SendMessageOptions.DontRequireReceiver);
                }
            }
        }

        // Whether the position falls on the screen of one of the cameras, in front of it.
        private static bool Seen(List<Camera> cameras, Vector3 position)
        {
            foreach (Camera camera in cameras)
            {
                Vector3 p = camera.WorldToScreenPoint(position);
                if (p.z > 0f && p.x >= 0f && p.x <= Screen.width && p.y >= 0f && p.y <= Screen.height)
                {
                    return true;
                }
            }
            return false;
        }

        // Pixels from the bottom-left of the screen; z is the distance in front of the camera.
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float width = rect.width * Screen.width;
            float height = rect.height * Screen.height;
            float halfHeight = orthographic
                ? orthographicSize
                : local.z * (float)System.Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            float halfWidth = halfHeight * width / height;
            return new Vector3(
                rect.x * Screen.width + (local.x / halfWidth * 0.5f + 0.5f) * width,
                rect.y * Screen.height + (local.y / halfHeight * 0.5f + 0.5f) * height,
                local.z);
        }
    }

    public class Light : Behaviour
    {
        public float intensity = 1f;
    }

    // No state machine runs here and nothing reads the triggers back, so setting one changes nothing.
    // No animation is played: the animator remembers which triggers are set.
    public class Animator : Behaviour
    {
        [System.NonSerialized]
        private readonly HashSet<string> _triggers = new HashSet<string>();

        public void SetTrigger(string name)
        {
            _triggers.Add(name);
        }

        public void ResetTrigger(string name)
        {
            _triggers.Remove(name);
        }
    }

    // No particles are drawn: the system only knows whether it plays, for its duration or, when
    // looping, until stopped.
    public class ParticleSystem : Component
    {
        [SerializeField]
        private float _duration = 5f;
        [SerializeField]
        private bool _loop = true;
        [SerializeField]
        private MinMaxCurve _startSize = 1f;
        [System.NonSerialized]
        private bool _playing;
        [System.NonSerialized]
        private float _playTime;

        public MainModule main { get { return new MainModule(this); } }

        public bool isPlaying { get { return _playing && (_loop || Time.time - _playTime < _duration); } }

        public void Play()
        {
            _playing = true;
            _playTime = Time.time;
        }

        public struct MainModule
        {
            private readonly ParticleSystem _system;

            internal MainModule(ParticleSystem system)
            {
                _system = system;
            }

            public float duration { get { return _system._duration; } set { _system._duration = value; } }
            public bool loop { get { return _system._loop; } set { _system._loop = value; } }
            public MinMaxCurve startSize { get { return _system._startSize; } set { _system._startSize = value; } }
        }

        public struct MinMaxCurve
        {
            public float constant;

            public MinMaxCurve(float constant)
            {
                this.constant = constant;
            }

            public static implicit operator MinMaxCurve(float constant) { return new MinMaxCurve(constant); }
        }
    }

    public class Sprite : Object
    {
    }

    public enum TextureFormat
    {
        RGB24
    }

    public class Texture : Object
    {
    }

    // Nothing is drawn or read back from a texture, so its pixels are not kept.
    public class Texture2D : Texture
    {
        public Texture2D(int width, int height, TextureFormat format, bool mipChain)
        {
        }

        public void SetPixel(int x, int y, Color color)
        {
        }

        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps)
        {
        }

        public void Apply()
        {
        }
    }

    public static class RenderSettings
    {
        public static bool fog;
        public static Color fogColor = new Color(0.5f, 0.5f, 0.5f, 1f);
    }

    // Immediate-mode GUI: the state is kept, nothing is drawn.
    public static class GUI
    {
        public static Color color = Color.white;

        public static void DrawTexture(Rect position, Texture image)
        {
        }
    }
}
