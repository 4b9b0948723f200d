// Stand-in for the Unity engine's visual and audio components. Nothing is drawn: they keep their
// state (sprite, colour, text, playing) for the host to show, and sounds are printed. Texture2D
// writes a real PNG.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Texture2D.Apply does nothing here. In Unity, Apply uploads pixel changes to the GPU, which
    /// matters only for drawing.
    /// </summary>
    public class Texture : Object
    {
        public int width, height;
    }

    public enum TextureFormat { RGB24, RGBA32 }

    public class Texture2D : Texture
    {
        Color32[] pixels;
        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, false) { }
        public Texture2D(int width, int height, TextureFormat format, bool mipChain)
        {
            this.width = width; this.height = height;
            pixels = new Color32[width * height];
        }

        /// <summary>Copies the screen into the texture; nothing is rendered, so the screen is blank white.</summary>
        public void ReadPixels(Rect source, int destX, int destY)
        {
            for (int i = 0; i < pixels.Length; i++) pixels[i] = new Color32(255, 255, 255, 255);
        }
        public void Apply() { }

        public byte[] EncodeToPNG()
        {
            var raw = new MemoryStream();
            for (int y = height - 1; y >= 0; y--)
            {
                raw.WriteByte(0);
                for (int x = 0; x < width; x++) { var p = pixels[y * width + x]; raw.Write(new[] { p.r, p.g, p.b, p.a }); }
            }
            var z = new MemoryStream();
            using (var zs = new ZLibStream(z, CompressionLevel.Fastest, true)) raw.WriteTo(zs);
            var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            var ihdr = new byte[13];
            BigEndian(ihdr, 0, width); BigEndian(ihdr, 4, height);
            ihdr[8] = 8; ihdr[9] = 6;
            Chunk(png, "IHDR", ihdr); Chunk(png, "IDAT", z.ToArray()); Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        /// <summary>Takes a PNG's size from its header; false for data that is not a PNG.</summary>
        public bool LoadImage(byte[] data)
        {
            // LoadImage reads only the PNG header's width and height. The pixels come out all
            // transparent black, and JPEG data returns false. Unity decodes the image and also
            // loads JPEGs.
            if (data == null || data.Length < 24 || data[1] != 'P' || data[2] != 'N' || data[3] != 'G') return false;
            width = data[16] << 24 | data[17] << 16 | data[18] << 8 | data[19];
            height = data[20] << 24 | data[21] << 16 | data[22] << 8 | data[23];
            pixels = new Color32[width * height];
            return true;
        }

        static void BigEndian(byte[] b, int at, int v) { b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v; }
        static void Chunk(Stream s, string type, byte[] data)
        {
            var head = new byte[4]; BigEndian(head, 0, data.Length); s.Write(head);
            var body = System.Text.Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
            s.Write(body);
            var crc = new byte[4]; BigEndian(crc, 0, (int)Crc(body)); s.Write(crc);
        }
        static uint Crc(byte[] data)
        {
            uint c = 0xffffffff;
            foreach (byte b in data)
            {
                c ^= b;
                for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xedb88320 ^ (c >> 1) : c >> 1;
            }
            return c ^ 0xffffffff;
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        /// <summary>
        /// Sprite.Create ignores rect and pivot, so the sprite keeps just the texture and its name.
        /// Unity cuts the sprite to rect and places it around pivot.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture, name = texture.name };
    }

    public class Material : Object
    {
        public Texture mainTexture;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material = new Material();
        public int sortingOrder;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class TrailRenderer : Renderer { }

    public class ParticleSystemRenderer : Renderer { }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class TextMesh : Component
    {
        public string text = "";
        public Color color = Color.white;
    }

    public class AnimationClip : Object
    {
        public float length = 1f;
        /// <summary>Where the clip leaves its object's RectTransform when it ends, if it moves it.</summary>
        public Vector2? endAnchoredPosition;
    }

    /// <summary>Plays named clips for their length; a clip that moves its object leaves it at its end point.</summary>
    public class Animation : Behaviour
    {
        public AnimationClip clip;
        public List<AnimationClip> clips = new List<AnimationClip>();
        float endTime = -1f;
        public bool isPlaying => Time.time < endTime;

        public AnimationClip GetClip(string name) => clips.FirstOrDefault(c => c.name == name);
        public bool Play() => Play(clip);
        public bool Play(string name) => Play(GetClip(name));
        bool Play(AnimationClip c)
        {
            if (c == null) return false;
            endTime = Time.time + c.length;
            if (c.endAnchoredPosition is Vector2 end && transform is RectTransform rt) Engine.After(c.length, () => rt.anchoredPosition = end);
            return true;
        }
        public void Stop() => endTime = -1f;
    }

    public class AudioSource : Behaviour
    {
        public bool loop;
        float endTime = -1f;
        public bool isPlaying => loop ? endTime >= 0 : Time.time < endTime;
        public void Play()
        {
            // AudioSource.Play counts every sound as lasting one second, since no clip is kept;
            // Unity plays for the clip's length. A looping sound stays playing until Stop.
            endTime = Time.time + 1f;
            Console.WriteLine("sound: " + name + (loop ? " (playing)" : ""));
        }
        public void Stop()
        {
            if (isPlaying && loop) Console.WriteLine("sound: " + name + " (stopped)");
            endTime = -1f;
        }
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1f;
        public bool interactable = true;
        public bool blocksRaycasts = true;
    }
}
