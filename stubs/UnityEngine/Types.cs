// Stand-in for the Unity engine: enums, attributes, small structs, GUI and Gizmos (which draw
// nothing: there is no renderer here).
using System;

namespace UnityEngine
{
    public enum KeyCode
    {
        Keypad1, Keypad2, Keypad3, Keypad4
    }

    public enum RuntimePlatform
    {
        Android,
        LinuxPlayer
    }

    public enum LogType
    {
        Error,
        Warning,
        Log,
        Exception
    }

    public enum SendMessageOptions
    {
        RequireReceiver,
        DontRequireReceiver
    }

    public enum PrimitiveType
    {
        Cube
    }

    public enum ForceMode
    {
        Force,
        Impulse
    }

    public enum Space
    {
        World,
        Self
    }

    public enum TextureFormat
    {
        DXT1
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Ended,
        Canceled
    }

    public enum TextAnchor
    {
        UpperLeft
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName)
        {
        }
    }

    public struct Touch
    {
        public int fingerId { get; set; }

        public Vector2 position { get; set; }

        public TouchPhase phase { get; set; }
    }

    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction.normalized;
        }
    }

    public struct RaycastHit
    {
    }

    public class GUIStyleState
    {
        public Color textColor;
    }

    public class GUIStyle
    {
        public GUIStyleState normal = new GUIStyleState();
        public TextAnchor alignment;

        public GUIStyle()
        {
        }

        /// <summary>
        /// Copies only the text colour and alignment, while Unity's copy constructor copies every
        /// setting of the style.
        /// </summary>
        public GUIStyle(GUIStyle other)
        {
            normal.textColor = other.normal.textColor;
            alignment = other.alignment;
        }
    }

    public class GUISkin
    {
        public GUIStyle label = new GUIStyle();
    }

    public static class GUI
    {
        public delegate void WindowFunction(int id);

        public static Color color = Color.white;
        public static GUISkin skin = new GUISkin();

        /// <summary>
        /// Runs the window function once, at once, and returns the rect unchanged, because nothing
        /// can be dragged here. Unity calls it during GUI events and returns the rect where the
        /// window now is.
        /// </summary>
        public static Rect Window(int id, Rect clientRect, WindowFunction func, string text)
        {
            func(id);
            return clientRect;
        }

        public static void Label(Rect position, string text, GUIStyle style)
        {
        }

        public static void DrawTexture(Rect position, Texture image)
        {
        }

        public static void DragWindow(Rect position)
        {
        }
    }

    public static class Gizmos
    {
        public static Color color;

        // host: the ends of the lines asked for, in pairs (nothing is drawn)
        public static readonly System.Collections.Generic.List<Vector3> lines = new System.Collections.Generic.List<Vector3>();

        public static void DrawLine(Vector3 from, Vector3 to)
        {
            lines.Add(from);
            lines.Add(to);
        }
    }
}
