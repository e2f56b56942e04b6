// Stand-in of the Unity engine (not Unity): the immediate-mode GUI. Nothing is drawn; a button is pressed in the
// frame after the host taps its label, and the buttons and texts drawn are listed for the host's screen.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Style, skin and layout types only hold values, and each text button or grid cell goes
    /// through Press, which needs BeginFrame to set the tapped label first and adds every label it
    /// sees to Engine.GuiLabels.
    /// </summary>
    public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

    public class GUIStyle
    {
        public GUIStyle() { }
        public GUIStyle(GUIStyle other) { fontSize = other.fontSize; alignment = other.alignment; fontStyle = other.fontStyle; wordWrap = other.wordWrap; }
        public int fontSize { get; set; }
        public TextAnchor alignment { get; set; }
        public FontStyle fontStyle { get; set; }
        public bool wordWrap { get; set; }
        public GUIStyleState normal { get; } = new GUIStyleState();
    }

    public class GUIStyleState
    {
        public Color textColor { get; set; }
        public Texture2D background { get; set; }
    }

    public class GUISkin : Object
    {
        public GUIStyle box { get; set; } = new GUIStyle();
        public GUIStyle button { get; set; } = new GUIStyle();
        public GUIStyle label { get; set; } = new GUIStyle();
        public GUIStyle textField { get; set; } = new GUIStyle();
        public GUIStyle window { get; set; } = new GUIStyle();
    }

    public class GUIContent
    {
        public string text;
        public GUIContent(string text) { this.text = text; }
    }

    public sealed class GUILayoutOption { }

    public static class GUI
    {
        private static string pressed;
        internal static void BeginFrame(string label) { pressed = label; }

        internal static bool Press(string text)
        {
            if (text == null) return false;
            Engine.GuiLabels.Add(text);
            if (pressed != text) return false;
            pressed = null;
            return true;
        }

        public static Color color { get; set; } = Color.white;
        public static bool enabled { get; set; } = true;
        public static int depth { get; set; }
        public static GUISkin skin { get; set; } = new GUISkin();
        public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;

        public static bool Button(Rect position, string text) { return Press(text); }
        public static bool Button(Rect position, string text, GUIStyle style) { return Press(text); }
        public static bool Button(Rect position, Texture image) { return false; }
        public static void Label(Rect position, string text) { Engine.GuiTexts.Add(text); }
        /// <summary>
        /// The styled Label overload records nothing, while the plain one adds its text to
        /// Engine.GuiTexts; Unity draws both.
        /// </summary>
        public static void Label(Rect position, string text, GUIStyle style) { }
        public static void Label(Rect position, Texture image) { }
        public static void Box(Rect position, string text) { }
        public static void Box(Rect position, string text, GUIStyle style) { }
        /// <summary>Stand-in only: what the player typed, taken by the next text field drawn (the host's type).</summary>
        public static string Typed;
        public static string TextField(Rect position, string text) { string t = Typed ?? text; Typed = null; return t; }
        /// <summary>
        /// maxLength is ignored here, while Unity cuts the input to that many characters.
        /// </summary>
        public static string TextField(Rect position, string text, int maxLength) { return TextField(position, text); }
        public static string TextArea(Rect position, string text) { return text; }
        public static string TextArea(Rect position, string text, GUIStyle style) { return text; }
        public static Rect Window(int id, Rect clientRect, WindowFunction func, string text) { func(id); return clientRect; }
        public static void DragWindow() { }
        public static void DragWindow(Rect position) { }
        public static void BeginGroup(Rect position) { }
        public static void BeginGroup(Rect position, string text) { }
        public static void EndGroup() { }
        public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect) { return scrollPosition; }
        public static void EndScrollView() { }
        public delegate void WindowFunction(int id);
    }

    public static class GUILayout
    {
        public static bool Button(string text, params GUILayoutOption[] options) { return GUI.Press(text); }
        public static void Label(string text, params GUILayoutOption[] options) { }
        public static int SelectionGrid(int selected, string[] texts, int xCount, params GUILayoutOption[] options)
        {
            for (int i = 0; i < texts.Length; i++) if (GUI.Press(texts[i])) selected = i;
            return selected;
        }
        /// <summary>
        /// Returns the text unchanged and never takes Typed, unlike GUI.TextField here; Unity
        /// returns what the player edited.
        /// </summary>
        public static string TextField(string text, params GUILayoutOption[] options) { return text; }
        public static void BeginVertical(params GUILayoutOption[] options) { }
        public static void EndVertical() { }
        public static void BeginHorizontal(params GUILayoutOption[] options) { }
        public static void EndHorizontal() { }
        public static void Space(float pixels) { }
        public static GUILayoutOption MinWidth(float w) { return new GUILayoutOption(); }
        public static GUILayoutOption MinHeight(float h) { return new GUILayoutOption(); }
        public static GUILayoutOption Width(float w) { return new GUILayoutOption(); }
        public static GUILayoutOption Height(float h) { return new GUILayoutOption(); }
    }
}
