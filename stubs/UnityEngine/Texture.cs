/* Part of the stand-in for the Unity engine: the graphics assets. Texture2D keeps real pixels; Sprite
   its texture and rect; Material the values set on it; TextAsset its text. Nothing is rendered. */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public enum FilterMode { Bilinear = 1 }
    public enum TextureWrapMode { Repeat = 0, Clamp = 1 }
    public enum TextureFormat { RGBA32 = 4 }

    public class Texture : Object
    {
        internal int m_Width, m_Height;

        public virtual int width { get => m_Width; set => throw new NotSupportedException("Texture.width can not be set"); }
        public virtual int height { get => m_Height; set => throw new NotSupportedException("Texture.height can not be set"); }
        public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
        public TextureWrapMode wrapMode { get; set; } = TextureWrapMode.Clamp;
    }

    public sealed class Texture2D : Texture
    {
        Color[] m_Pixels;

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
        /// <summary>
        /// mipChain is ignored here, while Unity allocates mipmap levels for the texture when it is
        /// true.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            m_Width = width;
            m_Height = height;
            format = textureFormat;
            m_Pixels = new Color[width * height];
        }

        public TextureFormat format { get; }

        int Index(int x, int y)
        {
            if (wrapMode == TextureWrapMode.Repeat) { x = ((x % m_Width) + m_Width) % m_Width; y = ((y % m_Height) + m_Height) % m_Height; }
            else { x = Mathf.Clamp(x, 0, m_Width - 1); y = Mathf.Clamp(y, 0, m_Height - 1); }
            return y * m_Width + x;
        }
        public Color GetPixel(int x, int y) => m_Width == 0 || m_Height == 0 ? Color.clear : m_Pixels[Index(x, y)];
        public void SetPixel(int x, int y, Color color)
        {
            if (x < 0 || y < 0 || x >= m_Width || y >= m_Height) return;
            m_Pixels[y * m_Width + x] = color;
        }
        /// <summary>
        /// Does nothing here, whereas Unity uploads the pixels changed by SetPixel to the GPU.
        /// </summary>
        public void Apply() { }
        internal override Object CloneAsset()
        {
            var t = (Texture2D)base.CloneAsset();
            t.m_Pixels = (Color[])m_Pixels.Clone();
            return t;
        }

        // A PNG placeholder: a transparent texture of the size written in the IHDR chunk (not decoded).
        internal static Texture2D FromPng(string path)
        {
            int w = 1, h = 1;
            byte[] head = new byte[24];
            using (FileStream fs = File.OpenRead(path))
                if (fs.Read(head, 0, 24) == 24 && head[12] == 'I' && head[13] == 'H' && head[14] == 'D' && head[15] == 'R')
                {
                    w = head[16] << 24 | head[17] << 16 | head[18] << 8 | head[19];
                    h = head[20] << 24 | head[21] << 16 | head[22] << 8 | head[23];
                }
            return new Texture2D(w, h, TextureFormat.RGBA32, false) { name = Path.GetFileNameWithoutExtension(path) };
        }
    }

    public sealed class Sprite : Object
    {
        Sprite() { }

        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public Rect textureRect => rect;

        /// <summary>
        /// The pivot argument is dropped here, while Unity stores it on the sprite and uses it to
        /// place the sprite's mesh.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) =>
            new Sprite { texture = texture, rect = rect, name = texture != null ? texture.name : "" };
    }

    public class Material : Object
    {
        Dictionary<string, object> m_Values = new Dictionary<string, object>();

        internal Material() { }

        T Get<T>(string name) => m_Values.TryGetValue(name, out object v) && v is T t ? t : default;
        public void SetTexture(string name, Texture value) => m_Values[name] = value;
        public void SetVector(string name, Vector4 value) => m_Values[name] = value;
        public void SetFloat(string name, float value) => m_Values[name] = value;
        public float GetFloat(string name) => Get<float>(name);
        internal override Object CloneAsset()
        {
            var m = (Material)base.CloneAsset();
            m.m_Values = new Dictionary<string, object>(m_Values);
            return m;
        }
    }

    public class TextAsset : Object
    {
        string m_Text;
        byte[] m_Bytes;

        internal TextAsset(byte[] bytes, string name) { m_Bytes = bytes; this.name = name; }

        public string text => m_Text ??= Encoding.UTF8.GetString(m_Bytes).TrimStart('\uFEFF');
        public override string ToString() => text;
    }
}
