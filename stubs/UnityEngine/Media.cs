// Stand-in for the Unity engine: textures with real pixels, sprites, renderers, text, particles,
// animation and audio. Nothing is drawn or heard; each holds the state that the game sets.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using StbImageSharp;
using StbImageWriteSharp;

namespace UnityEngine
{
    public enum TextureFormat { ARGB32 = 5, RGBA32 = 4 }

    public class Texture : Object
    {
        public virtual int width { get; protected set; }
        public virtual int height { get; protected set; }
    }

    /// <summary>Pixels are kept as the engine keeps them: the bottom row first.</summary>
    public class Texture2D : Texture
    {
        Color[] pixels;

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, false) { }

        public Texture2D(int width, int height, TextureFormat format, bool mipChain)
        {
            // Format and mipChain are ignored and every texture keeps float colours, where Unity
            // allocates the given format and mip levels.
            Resize(width, height);
        }

        public bool Resize(int width, int height)
        {
            this.width = width;
            this.height = height;
            pixels = new Color[width * height];
            return true;
        }

        public Color[] GetPixels() => (Color[])pixels.Clone();

        public void SetPixels(Color[] colors)
        {
            if (colors.Length != pixels.Length) throw new ArgumentException("Texture2D.SetPixels: size of data to be filled was larger than the size of data available");
            colors.CopyTo(pixels, 0);
        }

        /// <summary>
        /// Empty, as nothing is uploaded to a GPU; pixels set earlier are seen at once by GetPixels
        /// and EncodeToPNG.
        /// </summary>
        public void Apply() { }

        /// <summary>Decodes a PNG or JPG and takes its size; false when the bytes are no image.</summary>
        public bool LoadImage(byte[] data)
        {
            ImageResult image;
            try { image = ImageResult.FromMemory(data, StbImageSharp.ColorComponents.RedGreenBlueAlpha); }
            catch (Exception) { return false; }
            Resize(image.Width, image.Height);
            for (int y = 0; y < height; y++)
                for (int x = 0; x < width; x++)
                {
                    int i = ((height - 1 - y) * width + x) * 4;
                    pixels[y * width + x] = new Color(image.Data[i] / 255f, image.Data[i + 1] / 255f, image.Data[i + 2] / 255f, image.Data[i + 3] / 255f);
                }
            return true;
        }

        public byte[] EncodeToPNG()
        {
            var data = new byte[width * height * 4];
            for (int y = 0; y < height; y++)
                for (int x = 0; x < width; x++)
                {
                    Color c = pixels[y * width + x];
                    int i = ((height - 1 - y) * width + x) * 4;
                    data[i] = Byte(c.r); data[i + 1] = Byte(c.g); data[i + 2] = Byte(c.b); data[i + 3] = Byte(c.a);
                }
            using (var stream = new MemoryStream())
            {
                new ImageWriter().WritePng(data, width, height, StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, stream);
                return stream.ToArray();
            }
        }

        static byte Byte(float f) => (byte)Math.Round(Mathf.Clamp01(f) * 255);
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public Bounds bounds { get; private set; }
        /// <summary>The Resources path the sprite was loaded from, when it came from there.</summary>
        public string resourcePath;

        /// <summary>Bounds at 100 pixels a unit around the pivot, given as a fraction of the rectangle.</summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            var size = new Vector3(rect.width / 100f, rect.height / 100f, 0);
            var center = new Vector3((0.5f - pivot.x) * size.x, (0.5f - pivot.y) * size.y, 0);
            return new Sprite { texture = texture, rect = rect, bounds = new Bounds(center, size), name = texture.name };
        }
    }

    public class Material : Object
    {
        public Texture mainTexture;
    }

    public class Renderer : Component
    {
        public string sortingLayerName = "Default";
        public int sortingOrder;
        Material materialValue;
        public Material material
        {
            // Gives a new blank Material on first use, where Unity copies the renderer's shared
            // material.
            get => materialValue ?? (materialValue = new Material());
            set => materialValue = value;
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    public class MeshRenderer : Renderer { }

    public class TextMesh : Component
    {
        public string text = string.Empty;
        public Color color = Color.white;
    }

    public class ParticleSystem : Component
    {
        public float duration = 1f;
        public bool loop;
        public bool enableEmission = true;
        public bool isPlaying { get; private set; }
        float startTime;

        IEnumerable<ParticleSystem> Systems(bool withChildren) =>
            withChildren ? gameObject.GetComponentsInChildren<ParticleSystem>(true) : new[] { this };

        public void Play(bool withChildren = true)
        {
            foreach (var ps in Systems(withChildren)) { ps.isPlaying = true; ps.startTime = Time.time; }
        }

        public void Stop(bool withChildren = true)
        {
            foreach (var ps in Systems(withChildren)) ps.isPlaying = false;
        }

        /// <summary>Alive while playing and, unless looping, until its duration has passed.</summary>
        public bool IsAlive(bool withChildren = true) =>
            Systems(withChildren).Any(ps => ps.isPlaying && (ps.loop || Time.time - ps.startTime < ps.duration));
    }

    public struct AnimatorStateInfo
    {
        internal string state;
        public bool IsName(string name) => state == name;
    }

    /// <summary>Triggers are recorded; a trigger the host maps in transitions moves the animator to that state.</summary>
    public class Animator : Behaviour
    {
        public readonly List<string> triggers = new List<string>();
        public readonly Dictionary<string, string> transitions = new Dictionary<string, string>();
        public string state = string.Empty;

        public void SetTrigger(string name)
        {
            triggers.Add(name);
            if (transitions.TryGetValue(name, out string next)) state = next;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo { state = state };
    }

    public class AnimationClip : Object { }

    public class AnimationState
    {
        public string name;
        public float speed = 1f;
    }

    public class Animation : Behaviour
    {
        readonly List<AnimationState> states = new List<AnimationState>();
        public string lastPlayed;

        public void AddClip(AnimationClip clip, string newName) => states.Add(new AnimationState { name = newName });

        public AnimationState this[string name] => states.FirstOrDefault(s => s.name == name);

        /// <summary>
        /// Plays the first clip added, where Unity plays the component's default clip.
        /// </summary>
        public bool Play() => states.Count > 0 && Play(states[0].name);

        public bool Play(string animation)
        {
            if (this[animation] == null) return false;
            lastPlayed = animation;
            return true;
        }
    }

    public class AudioClip : Object
    {
        public float length { get; private set; }

        /// <summary>
        /// The stream flag and channel count are ignored; only the name and the length in seconds
        /// are kept.
        /// </summary>
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, length = (float)lengthSamples / frequency };
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        float volumeValue = 1f;
        bool playing;
        float startTime;
        public int timesPlayed;

        public float volume
        {
            get => volumeValue;
            set => volumeValue = Mathf.Clamp01(value);
        }

        public bool isPlaying => playing && clip != null && Time.time - startTime < clip.length;

        /// <summary>As the engine, a disabled source or one on an inactive object does not play.</summary>
        public void Play()
        {
            if (!enabled || !gameObject.activeInHierarchy)
            {
                Debug.LogWarning("Can not play a disabled audio source");
                return;
            }
            playing = true;
            startTime = Time.time;
            timesPlayed++;
        }

        public void Stop() => playing = false;
    }

    public static class ScreenCapture
    {
        /// <summary>As on the phone, the file goes under persistentDataPath at the end of the frame. Nothing is rendered here: the picture is a plain grey image of the screen's size.</summary>
        public static void CaptureScreenshot(string filename, int superSize = 1)
        {
            string path = Path.Combine(Application.persistentDataPath, filename.TrimStart('/'));
            Engine.endOfFrame.Add(() =>
            {
                var tex = new Texture2D(Screen.width * superSize, Screen.height * superSize);
                tex.SetPixels(Enumerable.Repeat(new Color(0.5f, 0.5f, 0.5f, 1f), tex.width * tex.height).ToArray());
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                File.WriteAllBytes(path, tex.EncodeToPNG());
            });
        }
    }
}
