/* Part of the stand-in for the Unity engine: IMGUI (GUI, GUILayout, GUISkin, GUIStyle, GUIContent).
   Nothing is rendered. Each OnGUI pass records what was drawn in GUI.Drawn (stand-in only), and a
   Button or Toggle whose text the host named with Host.PressGUI reacts as pressed in that pass. */
using System.Collections.Generic;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
    }

    public sealed class GUIStyleState
    {
        public Color textColor { get; set; } = Color.black;
    }

    public sealed class GUIStyle
    {
        public int fontSize { get; set; }
        public float fixedWidth { get; set; }
        public float fixedHeight { get; set; }
        public GUIStyleState normal { get; set; } = new GUIStyleState();
    }

    public sealed class GUISkin : ScriptableObject
    {
        public GUIStyle label { get; set; } = new GUIStyle();
        public GUIStyle button { get; set; } = new GUIStyle();
        public GUIStyle toggle { get; set; } = new GUIStyle();
        public GUIStyle horizontalScrollbar { get; set; } = new GUIStyle();
        public GUIStyle horizontalScrollbarThumb { get; set; } = new GUIStyle();
        public GUIStyle verticalScrollbar { get; set; } = new GUIStyle();
        public GUIStyle verticalScrollbarThumb { get; set; } = new GUIStyle();
    }

    public class GUIContent
    {
        public GUIContent(string text, string tooltip) { this.text = text; this.tooltip = tooltip; }
        public string text { get; set; } = "";
        public string tooltip { get; set; } = "";
    }

    public sealed class GUILayoutOption
    {
        GUILayoutOption() { }
    }

    public class GUI
    {
        public delegate void WindowFunction(int id);

        // Stand-in only: what the current (or last) OnGUI pass drew, e.g. "Label: text", "Button: Clear",
        // "Toggle: Collapse = False", "Window: Console".
        public static List<string> Drawn = new List<string>();
        internal static readonly List<string> s_Pressed = new List<string>();
        static GUISkin s_Skin;

        /// <summary>
        /// Creates a default skin on first use, from any call site. Unity throws when GUI.skin is
        /// read outside OnGUI.
        /// </summary>
        public static GUISkin skin { get => s_Skin ??= new GUISkin(); set => s_Skin = value; }

        internal static void BeginPass() => Drawn.Clear();
        internal static void EndPass() => s_Pressed.Clear();
        internal static bool Pressed(string text) => s_Pressed.Remove(text ?? "");

    }

    public class GUILayout
    {
        public static void Label(string text, params GUILayoutOption[] options) => GUI.Drawn.Add("Label: " + text);
        public static bool Button(string text, params GUILayoutOption[] options) { GUI.Drawn.Add("Button: " + text); return GUI.Pressed(text); }
        public static bool Button(GUIContent content, params GUILayoutOption[] options) => Button(content.text, options);
        public static bool Toggle(bool value, string text, params GUILayoutOption[] options)
        {
            if (GUI.Pressed(text)) value = !value;
            GUI.Drawn.Add("Toggle: " + text + " = " + value);
            return value;
        }
        public static bool Toggle(bool value, GUIContent content, params GUILayoutOption[] options) => Toggle(value, content.text, options);
        public static void BeginHorizontal(params GUILayoutOption[] options) { }
        public static void EndHorizontal() { }
        /// <summary>
        /// Always returns the position it was given. Unity returns the position as changed by
        /// scrolling in that pass.
        /// </summary>
        public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options) => scrollPosition;
        public static void EndScrollView() { }
        /// <summary>
        /// The window function runs once, straight away, and the rect comes back unchanged. Unity
        /// runs it through its own layout and event passes and returns the rect as laid out or
        /// dragged.
        /// </summary>
        public static Rect Window(int id, Rect screenRect, GUI.WindowFunction func, string text, params GUILayoutOption[] options)
        {
            GUI.Drawn.Add("Window: " + text);
            func(id);
            return screenRect;
        }
    }
}
