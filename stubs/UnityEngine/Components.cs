// Stand-in for the Unity engine: Camera, audio, particles, renderers, sprites, textures, materials, fonts (placeholders that keep state).
using System;

namespace UnityEngine
{
    // Camera.main: the first enabled camera tagged MainCamera; one is made (at z = -10) when none exists.
    // Orthographic, consistent with Screen.width/height: orthographicSize is half the screen height in world units.
    public class Camera : Behaviour
    {
        public bool orthographic = true;
        public float orthographicSize = 5f;
        public Color backgroundColor = Color.black;
        public static Camera main
        {
            get
            {
                foreach (Camera c in FindObjectsOfType<Camera>()) if (c.enabled && c.CompareTag("MainCamera")) return c;
                // Unity's Camera.main returns null when no enabled camera is tagged MainCamera,
                // while this stub creates and returns a new one.
                GameObject g = new GameObject("Main Camera");
                g.tag = "MainCamera";
                g.transform.position = new Vector3(0f, 0f, -10f);
                return g.AddComponent<Camera>();
            }
        }
        float Unit { get { return orthographicSize / (Screen.height / 2f); } }
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            return transform.position + transform.rotation * new Vector3((p.x - Screen.width / 2f) * Unit, (p.y - Screen.height / 2f) * Unit, p.z);
        }
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            return new Vector3(l.x / Unit + Screen.width / 2f, l.y / Unit + Screen.height / 2f, l.z);
        }
    }

    public class AudioClip : Object
    {
        public float length { get; set; } = 1f;
    }

    public class AudioListener : Behaviour
    {
        public static bool pause { get; set; }
        public static float volume { get; set; } = 1f;
    }

    // isPlaying: from Play (or enabling with playOnAwake) until Stop, or until the clip's length has passed when not looping
    // (a missing clip counts as 1 s).
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f, pitch = 1f;
        public bool loop, mute, playOnAwake = true;
        public int priority = 128;
        [NonSerialized] bool m_Playing;
        [NonSerialized] float m_Start, m_Offset;
        public bool isPlaying { get { return m_Playing && (loop || Time.time - m_Start < (clip != null ? clip.length : 1f) / Mathf.Max(Mathf.Abs(pitch), 0.01f)); } }
        public float time { get { return m_Playing ? Time.time - m_Start : m_Offset; } set { m_Offset = value; m_Start = Time.time - value; } }
        public void Play() { m_Playing = true; m_Start = Time.time - m_Offset; m_Offset = 0f; }
        public void Stop() { m_Playing = false; }
        void OnEnable() { if (playOnAwake) Play(); }
        void OnDisable() { Stop(); }
    }

    public struct MinMaxCurve
    {
        public float constant;
        public MinMaxCurve(float c) { constant = c; }
        public static implicit operator MinMaxCurve(float c) { return new MinMaxCurve(c); }
    }

    public struct MinMaxGradient
    {
        public Color color;
        public MinMaxGradient(Color c) { color = c; }
        public static implicit operator MinMaxGradient(Color c) { return new MinMaxGradient(c); }
    }

    // isPlaying: from Play (or enabling with playOnAwake) until Stop, or until duration has passed when not looping.
    public class ParticleSystem : Component
    {
        public float duration = 5f, startLifetime = 5f, startSpeed = 5f, startSize = 1f, startLifetimeMultiplier = 1f, simulationSpeed = 1f;
        public bool loop = true, playOnAwake = true;
        public Color startColor = Color.white;
        [NonSerialized] bool m_Playing;
        [NonSerialized] float m_Start;
        public MainModule main { get { return new MainModule(this); } }
        public bool isPlaying { get { return m_Playing && (loop || Time.time - m_Start < duration); } }
        public bool isStopped { get { return !isPlaying; } }
        public void Play(bool withChildren = true) { m_Playing = true; m_Start = Time.time; if (withChildren) foreach (ParticleSystem p in Children()) p.Play(false); }
        public void Stop(bool withChildren = true) { m_Playing = false; if (withChildren) foreach (ParticleSystem p in Children()) p.Stop(false); }
        ParticleSystem[] Children() { return Array.FindAll(GetComponentsInChildren<ParticleSystem>(true), p => p != this); }
        void OnEnable() { if (playOnAwake) Play(false); }

        public struct MainModule
        {
            readonly ParticleSystem m_P;
            internal MainModule(ParticleSystem p) { m_P = p; }
            public float duration { get { return m_P.duration; } set { m_P.duration = value; } }
            public bool loop { get { return m_P.loop; } set { m_P.loop = value; } }
            public bool playOnAwake { get { return m_P.playOnAwake; } set { m_P.playOnAwake = value; } }
            /// <summary>
            /// Only the constant of the MinMaxCurve is stored and read back here, whereas Unity's
            /// MinMaxCurve can also hold curves and random ranges between two values.
            /// </summary>
            public MinMaxCurve startLifetime { get { return m_P.startLifetime; } set { m_P.startLifetime = value.constant; } }
            public float startLifetimeMultiplier { get { return m_P.startLifetimeMultiplier; } set { m_P.startLifetimeMultiplier = value; } }
            public MinMaxCurve startSpeed { get { return m_P.startSpeed; } set { m_P.startSpeed = value.constant; } }
            public MinMaxCurve startSize { get { return m_P.startSize; } set { m_P.startSize = value.constant; } }
            public MinMaxGradient startColor { get { return m_P.startColor; } set { m_P.startColor = value.color; } }
            public float simulationSpeed { get { return m_P.simulationSpeed; } set { m_P.simulationSpeed = value; } }
        }
    }

    public class Material : Object
    {
        public Color color = Color.white;
    }

    public class Texture : Object
    {
        public int width { get; set; }
        public int height { get; set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        internal Texture2D() { }
    }

    // LoadImage reads the size from a PNG or JPEG header; pixels are not decoded.
    public static class ImageConversion
    {
        public static bool LoadImage(this Texture2D tex, byte[] data)
        {
            if (data == null || data.Length < 24) return false;
            if (data[0] == 0x89 && data[1] == 0x50) { tex.width = data[16] << 24 | data[17] << 16 | data[18] << 8 | data[19]; tex.height = data[20] << 24 | data[21] << 16 | data[22] << 8 | data[23]; return true; }
            for (int i = 2; i + 8 < data.Length; i++)
                if (data[i] == 0xFF && (data[i + 1] == 0xC0 || data[i + 1] == 0xC2)) { tex.height = data[i + 5] << 8 | data[i + 6]; tex.width = data[i + 7] << 8 | data[i + 8]; return true; }
            return false;
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; internal set; }
        public Rect rect { get; internal set; }
        public Vector2 pivot { get; internal set; }
        public float pixelsPerUnit { get; internal set; } = 100f;
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f)
        {
            return new Sprite { texture = texture, rect = rect, pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height), pixelsPerUnit = pixelsPerUnit, name = texture != null ? texture.name : "" };
        }
    }

    public class Font : Object { }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material sharedMaterial;
        public int sortingOrder;
        public string sortingLayerName = "Default";
        /// <summary>
        /// Unity's material getter gives the renderer its own copy of the shared material on first
        /// access, while here it returns sharedMaterial itself, so a change made through material
        /// also reaches every renderer that shares it.
        /// </summary>
        public Material material { get { return sharedMaterial ?? (sharedMaterial = new Material()); } set { sharedMaterial = value; } }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
        public bool flipX, flipY;
    }

    public class LineRenderer : Renderer
    {
        Vector3[] m_Positions = new Vector3[2];
        public float startWidth = 1f, endWidth = 1f;
        public Color startColor = Color.white, endColor = Color.white;
        public bool useWorldSpace = true, loop;
        public int numCapVertices;
        public int positionCount { get { return m_Positions.Length; } set { Array.Resize(ref m_Positions, value); } }
        public void SetPosition(int index, Vector3 position) { m_Positions[index] = position; }
        public Vector3 GetPosition(int index) { return m_Positions[index]; }
        public void SetPositions(Vector3[] positions) { Array.Copy(positions, m_Positions, Math.Min(positions.Length, m_Positions.Length)); }
    }

    public class TrailRenderer : Renderer
    {
        public float time = 5f;
        public bool emitting = true;
        /// <summary>
        /// Empty body: nothing is removed here, while Unity's Clear removes all points of the
        /// trail.
        /// </summary>
        public void Clear() { }
    }
}
