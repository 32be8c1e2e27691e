// Stand-in for UnityEngine's QualitySettings, RenderSettings and Graphics (Unity engine replacement): settings are
// held; nothing is drawn.
namespace UnityEngine
{
    public static class QualitySettings
    {
        public static int antiAliasing { get; set; }
        public static int vSyncCount { get; set; } = 1;
    }

    public static class RenderSettings
    {
        public static Color ambientLight { get; set; } = new Color(0.2f, 0.2f, 0.2f, 1f);
    }

    public static class Graphics
    {
        /// <summary>There is no GPU: the copy through the material is not made.</summary>
        public static void Blit(Texture source, RenderTexture dest, Material mat) { }
    }
}
