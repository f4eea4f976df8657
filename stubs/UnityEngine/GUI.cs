// Stand-in for the Unity engine: immediate-mode GUI without drawing. GUI.Shown holds the texts of
// the last frame's OnGUI; GUI.Click(text) makes the next frame's button of that text return true.
// Not Unity's code.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

    public class GUIStyleState
    {
        public Color textColor = Color.black;
    }

    public class GUIStyle
    {
        public GUIStyleState normal = new GUIStyleState();
        public int fontSize;
        public TextAnchor alignment;
    }

    public class GUISkin : Object
    {
        public GUIStyle label = new GUIStyle();
    }

    public static class GUI
    {
        static GUISkin current, standard = new GUISkin();
        static List<string> shown = new List<string>(), drawing = new List<string>();
        static HashSet<string> clicks = new HashSet<string>(), clicking = new HashSet<string>();

        /// <summary>Null means the default skin.</summary>
        public static GUISkin skin { get { return current ?? standard; } set { current = value; } }

        public static IReadOnlyList<string> Shown { get { return shown; } }
        public static void Click(string text) { clicks.Add(text); }

        public static void Label(Rect position, string text) { drawing.Add(text); }

        /// <summary>
        /// A button is pressed only through Click, matched by its text, so two buttons with the
        /// same text both return true; Unity tells them apart by position and mouse input.
        /// </summary>
        public static bool Button(Rect position, string text)
        {
            drawing.Add(text);
            return clicking.Contains(text);
        }

        public static void BeginGroup(Rect position) { }
        public static void EndGroup() { }

        internal static void BeginFrame()
        {
            drawing = new List<string>();
            clicking = clicks;
            clicks = new HashSet<string>();
        }

        internal static void EndFrame() { shown = drawing; }

        internal static void Reset()
        {
            current = null;
            standard = new GUISkin();
            shown = new List<string>();
            clicks.Clear();
        }
    }
}
