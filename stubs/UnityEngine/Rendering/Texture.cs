// Stand-in for UnityEngine's textures and sprites (Unity engine replacement): Texture, Texture2D, RenderTexture,
// Sprite. No image is decoded or drawn: a Texture2D holds a real Color32[] of width*height and the bytes it was given.
using System;

namespace UnityEngine
{
    public enum TextureFormat { RGB24 = 3, RGBA32 = 4 }

    public class Texture : Object
    {
        internal int w, h;
        protected Texture() { }
        public int width { get { return w; } }
        public int height { get { return h; } }
    }

    public class Texture2D : Texture
    {
        Color32[] pixels;
        byte[] imageBytes;

        // A blank placeholder (Resources.Load of missing art) is a small white texture.
        Texture2D() : this(2, 2) { }
        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
        public Texture2D(int width, int height, TextureFormat format, bool mipmap)
        {
            w = Math.Max(0, width);
            h = Math.Max(0, height);
        }

        Color32[] Pixels
        {
            get
            {
                if (pixels == null || pixels.Length != w * h)
                {
                    pixels = new Color32[w * h];
                    for (int i = 0; i < pixels.Length; i++) pixels[i] = new Color32(255, 255, 255, 255);
                }
                return pixels;
            }
        }

        /// <summary>Keeps the bytes (nothing is decoded) and says true, as a successful load does; the size stays.</summary>
        public bool LoadImage(byte[] data)
        {
            if (data == null || data.Length == 0) return false;
            imageBytes = (byte[])data.Clone();
            return true;
        }

        public void Apply() { }

        public Color32[] GetPixels32() { return (Color32[])Pixels.Clone(); }
        public void SetPixels32(Color32[] colors)
        {
            if (colors == null || colors.Length < w * h)
                throw new ArgumentException("Array size must be at least width*height");
            pixels = new Color32[w * h];
            Array.Copy(colors, pixels, pixels.Length);
            imageBytes = null;
        }

        /// <summary>There is no frame buffer: reading the screen gives what is there (the blank texture).</summary>
        public void ReadPixels(Rect source, int destX, int destY) { imageBytes = null; }

        /// <summary>The kept image bytes, or a small valid PNG (1x1 white) when the texture was built from pixels.</summary>
        public byte[] EncodeToPNG() { return imageBytes != null ? (byte[])imageBytes.Clone() : (byte[])BlankPng.Clone(); }
        public byte[] EncodeToJPG() { return EncodeToPNG(); }

        // A valid 1x1 white RGBA PNG.
        static readonly byte[] BlankPng = Convert.FromBase64String(
            "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mP8/5+hHgAHggJ/PchI7wAAAABJRU5ErkJggg==");
    }

    public class RenderTexture : Texture
    {
        RenderTexture() : this(256, 256, 24) { }
        public RenderTexture(int width, int height, int depth) { w = width; h = height; }
    }

    public class Sprite : Object
    {
        Sprite() { }
    }
}
