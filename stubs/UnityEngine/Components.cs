// Stand-in for the Unity engine's built-in components and assets (Animator, AudioSource, Material,
// 2D colliders and Physics2D queries, Sprite, Texture2D with a real PNG encoder, CanvasGroup) and
// for UnityEngine.UI (Text, Image, Toggle). Nothing renders or plays: each one keeps its state.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        public float speed = 1;
        /// <summary>The state last played (empty before any).</summary>
        public string state = string.Empty;
        public readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        public void Play(string stateName) => state = stateName;
        public void SetBool(string name, bool value) => parameters[name] = value;
        public void SetFloat(string name, float value) => parameters[name] = value;
        public void SetTrigger(string name) => parameters[name] = true;
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class Material : Object
    {
        public Color color;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public virtual Bounds bounds => default;
    }

    /// <summary>An axis-aligned box, scaled by the object's scale.</summary>
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        public Vector2 offset;

        public override Bounds bounds
        {
            get
            {
                var s = transform.localScale;
                float sx = Math.Abs(s.x), sy = Math.Abs(s.y);
                var p = transform.position;
                float cx = p.x + offset.x * sx, cy = p.y + offset.y * sy, hx = size.x * sx / 2, hy = size.y * sy / 2;
                return new Bounds { min = new Vector3(cx - hx, cy - hy), max = new Vector3(cx + hx, cy + hy) };
            }
        }
    }

    public static class Physics2D
    {
        /// <summary>The enabled non-trigger colliders of active objects that overlap the box.</summary>
        public static Collider2D[] OverlapBoxAll(Vector2 point, Vector2 size, float angle)
        {
            var box = new Bounds { min = new Vector3(point.x - size.x / 2, point.y - size.y / 2), max = new Vector3(point.x + size.x / 2, point.y + size.y / 2) };
            return Object.FindObjectsOfType<Collider2D>().Where(c => c.enabled && !c.isTrigger && c.bounds.Overlaps(box)).ToArray();
        }
    }

    public class Sprite : Object
    {
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { name = texture.name };
    }

    public enum TextureFormat { RGB24, RGBA32 }

    /// <summary>A blank texture: nothing renders here, so ReadPixels reads black.</summary>
    public class Texture2D : Object
    {
        public int width { get; }
        public int height { get; }
        public Texture2D(int width, int height, TextureFormat format, bool mipChain) { this.width = width; this.height = height; }
        public void ReadPixels(Rect source, int destX, int destY) { }
        public void Apply() { }

        /// <summary>A valid PNG of the texture's size: 8-bit RGB, every pixel black.</summary>
        public byte[] EncodeToPNG()
        {
            var raw = new MemoryStream();
            using (var z = new ZLibStream(raw, CompressionLevel.Optimal, true))
            {
                var row = new byte[1 + width * 3];
                for (int y = 0; y < height; y++) z.Write(row, 0, row.Length);
            }
            var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            var header = new byte[13];
            BigEndian(header, 0, (uint)width);
            BigEndian(header, 4, (uint)height);
            header[8] = 8; header[9] = 2;
            Chunk(png, "IHDR", header);
            Chunk(png, "IDAT", raw.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static void BigEndian(byte[] b, int at, uint v)
        {
            b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v;
        }

        static void Chunk(Stream s, string type, byte[] data)
        {
            var b = new byte[12 + data.Length];
            BigEndian(b, 0, (uint)data.Length);
            for (int i = 0; i < 4; i++) b[4 + i] = (byte)type[i];
            data.CopyTo(b, 8);
            uint crc = 0xFFFFFFFF;
            for (int i = 4; i < 8 + data.Length; i++)
            {
                crc ^= b[i];
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
            }
            BigEndian(b, 8 + data.Length, ~crc);
            s.Write(b);
        }
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1;
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = string.Empty;
        public int fontSize;
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
        /// <summary>The alpha the last cross-fade heads for (the fade itself is not drawn).</summary>
        public float crossFadeAlpha = 1;
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) => crossFadeAlpha = alpha;
    }

    public struct SpriteState
    {
        public Sprite pressedSprite;
        public Sprite disabledSprite;
    }

    public class Toggle : Behaviour
    {
        public SpriteState spriteState;
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>Scenes load through Application.LoadLevel; this names the one that is loaded.</summary>
    public static class SceneManager
    {
        public static string activeSceneName => Application.loadedLevelName;
    }
}
