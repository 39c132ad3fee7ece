// Stand-in for the Unity engine: Input (mouse, keys and touches that the host sets; edges computed per frame).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Only None and Escape are defined here, with Escape at 27 as in Unity, whose KeyCode lists
    /// every key.
    /// </summary>
    public enum KeyCode
    {
        None = 0,
        Escape = 27
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled
    }

    /// <summary>
    /// Unity's Touch also carries members such as tapCount and deltaTime, which this stub leaves
    /// out.
    /// </summary>
    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public Vector2 deltaPosition;
        public TouchPhase phase;

        public Touch(int fingerId, Vector2 position, Vector2 deltaPosition, TouchPhase phase)
        {
            this.fingerId = fingerId;
            this.position = position;
            this.deltaPosition = deltaPosition;
            this.phase = phase;
        }
    }

    public static class Input
    {
        // Factor from mouse movement in pixels to the "Mouse X"/"Mouse Y" axes.
        private const float AxisPerPixel = 0.1f;

        private static Vector3 mouse;
        private static Vector3 mouseLastFrame;
        private static Vector3 mouseDelta;
        private static readonly bool[] buttonHeld = new bool[3];
        private static readonly bool[] buttonWas = new bool[3];
        private static readonly bool[] buttonDown = new bool[3];
        private static readonly bool[] buttonUp = new bool[3];
        private static readonly HashSet<KeyCode> keysHeld = new HashSet<KeyCode>();
        private static Touch[] touchList = new Touch[0];

        public static Vector3 mousePosition { get { return mouse; } }
        public static int touchCount { get { return touchList.Length; } }

        public static bool GetMouseButton(int button) { return Valid(button) && buttonHeld[button]; }
        public static bool GetMouseButtonDown(int button) { return Valid(button) && buttonDown[button]; }
        public static bool GetMouseButtonUp(int button) { return Valid(button) && buttonUp[button]; }

        public static bool GetKey(KeyCode key) { return keysHeld.Contains(key); }

        public static Touch GetTouch(int index)
        {
            if (index < 0 || index >= touchList.Length)
            {
                throw new ArgumentException("Index out of bounds.");
            }
            return touchList[index];
        }

        public static float GetAxisRaw(string axisName)
        {
            switch (axisName)
            {
                case "Mouse X": return mouseDelta.x * AxisPerPixel;
                case "Mouse Y": return mouseDelta.y * AxisPerPixel;
                default: throw new ArgumentException("Input Axis " + axisName + " is not setup.");
            }
        }

        private static bool Valid(int button) { return button >= 0 && button < buttonHeld.Length; }

        // ---- host API ----

        public static void HostSetMouse(Vector3 screenPos) { mouse = screenPos; }

        public static void HostSetButton(int button, bool held)
        {
            if (Valid(button))
            {
                buttonHeld[button] = held;
            }
        }

        public static void HostSetKey(KeyCode key, bool held)
        {
            if (held)
            {
                keysHeld.Add(key);
            }
            else
            {
                keysHeld.Remove(key);
            }
        }

        public static void HostSetTouches(params Touch[] touches)
        {
            touchList = touches == null ? new Touch[0] : (Touch[])touches.Clone();
        }

        // Called by the Host at the start of every frame: down/up hold for exactly one frame.
        public static void HostBeginFrame()
        {
            for (int i = 0; i < buttonHeld.Length; i++)
            {
                buttonDown[i] = buttonHeld[i] && !buttonWas[i];
                buttonUp[i] = !buttonHeld[i] && buttonWas[i];
                buttonWas[i] = buttonHeld[i];
            }
            mouseDelta = mouse - mouseLastFrame;
            mouseLastFrame = mouse;
        }
    }
}
