// Stand-in for the Unity engine: Input. There is no device; the host feeds one finger (which is
// also mouse button 0) and key presses, and each lasts as Unity reports it: a touch begins, moves
// or stays, and ends; a key is down for one frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase
    {
        Began = 0,
        Moved = 1,
        Stationary = 2,
        Ended = 3,
        Canceled = 4,
    }

    public struct Touch
    {
        public Vector2 position { get; internal set; }
        public TouchPhase phase { get; internal set; }
    }

    public enum KeyCode
    {
        None = 0,
        Backspace = 8,
        Tab = 9,
        Return = 13,
        Escape = 27,
        Space = 32,
        Home = 278,
        Menu = 319,
    }

    public static class Input
    {
        private static bool s_touching;
        private static Touch s_touch;
        private static readonly HashSet<KeyCode> s_keysDown = new HashSet<KeyCode>();

        /// <summary>Host: the finger touches, or moves to, this screen point.</summary>
        public static void Touch(float x, float y)
        {
            if (s_touching && s_touch.phase != TouchPhase.Ended)
            {
                s_touch.phase = TouchPhase.Moved;
            }
            else
            {
                s_touch.phase = TouchPhase.Began;
            }
            s_touch.position = new Vector2(x, y);
            s_touching = true;
        }

        /// <summary>Host: the finger lifts.</summary>
        public static void Release()
        {
            if (!s_touching)
                return;
            s_touch.phase = TouchPhase.Ended;
        }

        /// <summary>Host: a key is pressed for one frame.</summary>
        public static void PressKey(KeyCode key)
        {
            s_keysDown.Add(key);
        }

        internal static void EndFrame()
        {
            s_keysDown.Clear();
            if (!s_touching)
                return;
            if (s_touch.phase == TouchPhase.Ended)
                s_touching = false;
            else
                s_touch.phase = TouchPhase.Stationary;
        }

        internal static void Clear()
        {
            s_keysDown.Clear();
            s_touching = false;
        }

        public static int touchCount
        {
            get { return s_touching ? 1 : 0; }
        }

        public static Touch GetTouch(int index)
        {
            if (!s_touching || index != 0)
                throw new System.ArgumentException("Index out of bounds.");
            return s_touch;
        }

        public static Vector3 mousePosition
        {
            get { return s_touch.position; }
        }

        public static bool GetMouseButton(int button)
        {
            return button == 0 && s_touching && s_touch.phase != TouchPhase.Ended;
        }

        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && s_touching && s_touch.phase == TouchPhase.Began;
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return s_keysDown.Contains(key);
        }
    }
}
