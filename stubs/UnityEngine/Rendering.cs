// Stand-in for UnityEngine's rendering parts: nothing is drawn. Renderers, materials, sprites, textures,
// particle systems and the camera keep their values; Graphics.Blit does nothing and image effects are
// not supported here. The camera maps screen pixels to the world through its orthographic size.
namespace UnityEngine
{
    public class Shader : Object
    {
        public bool isSupported { get { return false; } }
        /// <summary>
        /// Find always makes a new Shader under the given name, and isSupported is always false.
        /// Unity's Find returns null for a shader it can't find.
        /// </summary>
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    public class Material : Object
    {
        public Color color = Color.white;
        public Shader shader;

        public Material(Shader shader) { this.shader = shader; name = shader == null ? "" : shader.name; }
        public Material(Material source) { shader = source.shader; color = source.color; name = source.name; }
        /// <summary>
        /// SetFloat stores nothing, so the value can't be read back as it could from a Unity
        /// material.
        /// </summary>
        public void SetFloat(string propertyName, float value) { }
    }

    public class Texture : Object
    {
        public int width;
        public int height;
    }

    public class Texture2D : Texture
    {
        internal byte[] data = new byte[0];

        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        /// <summary>
        /// LoadImage keeps any bytes and returns true without changing width or height. Unity
        /// decodes the image, resizes the texture to it and returns false for data it can't read.
        /// </summary>
        public bool LoadImage(byte[] bytes) { data = bytes; return true; }
        /// <summary>The image's bytes as they were loaded.</summary>
        public byte[] EncodeToPNG() { return data; }
    }

    public class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
        public void Release() { }
    }

    public class Sprite : Object { }

    public static class Graphics
    {
        public static void Blit(Texture source, RenderTexture dest, Material mat) { }
        public static void Blit(Texture source, RenderTexture dest, Material mat, int pass) { }
    }

    public static class SystemInfo
    {
        public static bool supportsImageEffects { get { return false; } }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        private Material materialValue;

        public Material material
        {
            get { if (materialValue == null) materialValue = new Material((Shader)null); return materialValue; }
            set { materialValue = value; }
        }


        internal override Component CloneFor(GameObject owner)
        {
            Renderer r = (Renderer)base.CloneFor(owner);
            if (materialValue != null) r.materialValue = new Material(materialValue);
            return r;
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Color color = Color.white;
        public Sprite sprite;
    }

    public class LineRenderer : Renderer
    {
        internal Vector3[] positions = new Vector3[2];

        public void SetPosition(int index, Vector3 position)
        {
            if (index >= positions.Length) System.Array.Resize(ref positions, index + 1);
            positions[index] = position;
        }
    }

    public class TrailRenderer : Renderer { }

    public class ParticleSystem : Component
    {
        public float startSize = 1f;
        public bool playOnAwake = true;
        private bool playing;

        public bool isPlaying { get { return playing && gameObject.activeInHierarchy; } }
        public void Play() { playing = true; }
        public void Stop() { playing = false; }

        internal override void Activated() { if (playOnAwake) playing = true; }
        internal override void Deactivated() { playing = false; }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 3.2f;
        public RenderTexture targetTexture;

        /// <summary>The enabled camera on an active object tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject go in Engine.Objects()) {
                    if (go.tag != "MainCamera" || !go.activeInHierarchy) continue;
                    Camera cam = go.GetComponent<Camera>();
                    if (cam != null && cam.enabled) return cam;
                }
                return null;
            }
        }

        public float aspect { get { return (float)Screen.width / Screen.height; } }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 p = transform.position;
            return new Vector3(
                p.x + (position.x / Screen.width - 0.5f) * 2f * orthographicSize * aspect,
                p.y + (position.y / Screen.height - 0.5f) * 2f * orthographicSize,
                p.z + position.z);
        }
    }
}
