// Stand-in for Unity's immediate-mode GUI (Unity engine replacement): GUI, GUISkin, GUIStyle, GUIStyleState and
// the TextAnchor/FontStyle enums. OnGUI is never called by the engine here; if code calls these, nothing is drawn,
// no button is ever pressed, and a text field gives back the text it was given.
namespace UnityEngine
{
    public enum TextAnchor { MiddleCenter = 4 }
    public enum FontStyle { Bold = 1 }

    public class GUIStyleState
    {
        public Texture2D background { get; set; }
        public Color textColor { get; set; } = Color.black;
    }

    public class GUIStyle
    {
        readonly GUIStyleState normalState = new GUIStyleState();
        public GUIStyle() { }
        public string name { get; set; } = "";
        public TextAnchor alignment { get; set; }
        public FontStyle fontStyle { get; set; }
        public GUIStyleState normal { get { return normalState; } }
    }

    public sealed class GUISkin : ScriptableObject
    {
        readonly GUIStyle textFieldStyle = new GUIStyle { name = "textfield" };
        public GUIStyle textField { get { return textFieldStyle; } }
    }

    public static class GUI
    {
        static GUISkin skinRef;

        public static GUISkin skin
        {
            get { if (!skinRef) skinRef = ScriptableObject.CreateInstance<GUISkin>(); return skinRef; }
            set { skinRef = value; }
        }

        public static bool Button(Rect position, string text) { return false; }
        public static void Label(Rect position, string text) { }
        public static void Box(Rect position, string text, GUIStyle style) { }
        public static string TextField(Rect position, string text) { return text; }
        public static string TextField(Rect position, string text, int maxLength) { return text; }
        public static void DrawTexture(Rect position, Texture image) { }
        public static void BeginGroup(Rect position, GUIStyle style) { }
        public static void EndGroup() { }
    }
}
