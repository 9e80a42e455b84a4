// Stand-in for the engine's immediate-mode GUI (not the engine), with no pixels: each call records the text
// that it draws, with its screen rect and GUI.color's alpha, for the host to print. A press from the host (a
// click, or the start of a drag) goes to the first control under it; typed text goes to the focused field.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TextAnchor
    {
        UpperLeft, UpperCenter
    }

    public class RectOffset
    {
        public int left;
        public int right;
        public int top;
        public int bottom;
    }

    public class GUIStyleState
    {
        public Color textColor;
    }

    public class GUIStyle
    {
        public string name = "";
        public GUIStyleState normal = new GUIStyleState();
        public GUIStyleState hover = new GUIStyleState();
        public GUIStyleState active = new GUIStyleState();
        public RectOffset overflow = new RectOffset();
        public TextAnchor alignment;
        public float fixedWidth;
        public float fixedHeight;

        public GUIStyle()
        {
        }

        public GUIStyle(GUIStyle other)
        {
            name = other.name;
            normal.textColor = other.normal.textColor;
            hover.textColor = other.hover.textColor;
            active.textColor = other.active.textColor;
            overflow = new RectOffset { left = other.overflow.left, right = other.overflow.right, top = other.overflow.top, bottom = other.overflow.bottom };
            alignment = other.alignment;
            fixedWidth = other.fixedWidth;
            fixedHeight = other.fixedHeight;
        }

        public static implicit operator GUIStyle(string styleName) => GUI.skin.GetStyle(styleName);
    }

    public class GUISkin : Object
    {
        public GUIStyle[] customStyles = new GUIStyle[0];

        // The skin's style of that name, or a blank one when the skin has none.
        public GUIStyle GetStyle(string styleName)
        {
            return Array.Find(customStyles, s => string.Equals(s.name, styleName, StringComparison.OrdinalIgnoreCase)) ?? new GUIStyle();
        }
    }

    public class GUIContent
    {
        public string text;

        public GUIContent(string text)
        {
            this.text = text;
        }
    }

    public class Event
    {
        public Vector2 mousePosition;

        // The mouse in the current origin's coordinates.
        public static Event current => new Event { mousePosition = new Vector2(GUI.mouse.x - GUI.origin.x, GUI.mouse.y - GUI.origin.y) };
    }

    public static class GUILayout
    {
        public static void BeginVertical()
        {
        }

        public static void EndVertical()
        {
        }
    }

    public static class GUI
    {
        public delegate void WindowFunction(int id);

        // What was drawn on the last frame.
        public static readonly List<(string text, Rect rect, float alpha)> drawn = new List<(string, Rect, float)>();
        // Set by the host: the mouse's screen point, a press there on this frame, the drag that it starts and
        // the text typed on this frame.
        public static Vector2 mouse;
        public static bool pressed;
        public static Vector2 dragDelta;
        public static string typed;
        internal static int focus = -1;
        internal static Vector2 origin;
        static readonly Stack<Vector2> origins = new Stack<Vector2>();
        static int controls;
        static Rect window;
        static bool windowDragged;
        static GUISkin currentSkin;

        public static Color color = new Color(1, 1, 1, 1);

        public static GUISkin skin
        {
            get { return currentSkin ?? (currentSkin = new GUISkin()); }
            set { currentSkin = value; }
        }

        internal static void BeginFrame()
        {
            drawn.Clear();
            controls = 0;
            if (pressed) focus = -1;
        }

        internal static void BeginBehaviour()
        {
            color = new Color(1, 1, 1, 1);
            currentSkin = null;
            origin = Vector2.zero;
            origins.Clear();
        }

        internal static void EndFrame()
        {
            pressed = false;
            dragDelta = Vector2.zero;
            typed = null;
        }

        static Rect OnScreen(Rect r) => new Rect(r.x + origin.x, r.y + origin.y, r.width, r.height);

        static void Draw(Rect position, string text)
        {
            if (!string.IsNullOrEmpty(text)) drawn.Add((text, OnScreen(position), color.a));
        }

        // True for the first control under the press, which takes it.
        static bool Pressed(Rect position)
        {
            if (!pressed || !OnScreen(position).Contains(mouse)) return false;
            pressed = false;
            return true;
        }

        public static void Label(Rect position, string text) => Draw(position, text);

        public static void Label(Rect position, string text, GUIStyle style) => Draw(position, text);

        public static void Label(Rect position, GUIContent content, GUIStyle style) => Draw(position, content.text);

        public static bool Button(Rect position, string text)
        {
            Draw(position, text);
            return Pressed(position);
        }

        // Records the toggle's state as "[x]" or "[ ]".
        public static bool Toggle(Rect position, bool value, string text)
        {
            if (Pressed(position)) value = !value;
            Draw(position, ((value ? "[x] " : "[ ] ") + text).Trim());
            return value;
        }

        public static bool Toggle(Rect position, bool value, string text, GUIStyle style) => Toggle(position, value, text);

        public static string TextField(Rect position, string text)
        {
            int id = ++controls;
            if (Pressed(position)) focus = id;
            if (focus == id && typed != null)
            {
                text += typed;
                typed = null;
            }
            Draw(position, text);
            return text;
        }

        public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue)
        {
            if (!Pressed(position)) return value;
            return leftValue + (mouse.x - origin.x - position.x) / position.width * (rightValue - leftValue);
        }

        public static float VerticalSlider(Rect position, float value, float topValue, float bottomValue)
        {
            if (!Pressed(position)) return value;
            return topValue + (mouse.y - origin.y - position.y) / position.height * (bottomValue - topValue);
        }

        public static void DrawTexture(Rect position, Texture2D image)
        {
        }

        public static void DrawTextureWithTexCoords(Rect position, Texture2D image, Rect texCoords, bool alphaBlend)
        {
        }

        public static void BeginGroup(Rect position)
        {
            origins.Push(origin);
            origin = new Vector2(origin.x + position.x, origin.y + position.y);
        }

        public static void BeginGroup(Rect position, GUIStyle style) => BeginGroup(position);

        public static void EndGroup()
        {
            origin = origins.Pop();
        }

        public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect)
        {
            BeginGroup(new Rect(position.x - scrollPosition.x, position.y - scrollPosition.y, 0, 0));
            return scrollPosition;
        }

        public static void EndScrollView() => EndGroup();

        // Calls the window function with the origin at the window's corner; a drag that began on the window
        // outside its controls moves it.
        public static Rect Window(int id, Rect clientRect, WindowFunction func, string text, GUIStyle style)
        {
            origins.Push(origin);
            origin = new Vector2(clientRect.x, clientRect.y);
            window = clientRect;
            windowDragged = false;
            Draw(new Rect(0, 0, clientRect.width, clientRect.height), text);
            func(id);
            origin = origins.Pop();
            if (windowDragged)
            {
                clientRect.x += dragDelta.x;
                clientRect.y += dragDelta.y;
            }
            return clientRect;
        }

        public static void DragWindow(Rect position)
        {
            if (window.Contains(mouse) && Pressed(position)) windowDragged = true;
        }
    }
}
