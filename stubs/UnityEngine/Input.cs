// Stand-in for the Unity engine: keyboard and mouse, set by the example for the coming frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        static bool button, buttonDown, buttonUp;
        static float axisX, axisY;
        static readonly Vector3 centre = new Vector3(Screen.width / 2f, Screen.height / 2f);
        static Vector3 pointer = centre;

        /// <summary>The screen's centre while the cursor is locked, else the system pointer.</summary>
        public static Vector3 mousePosition => Cursor.lockState == CursorLockMode.Locked ? centre : pointer;

        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);

        /// <summary>
        /// Only button 0 exists here, and any other index gives false; Unity also reports the right
        /// (1) and middle (2) buttons.
        /// </summary>
        public static bool GetMouseButtonDown(int index) => index == 0 && buttonDown;

        public static bool GetMouseButton(int index) => index == 0 && button;

        public static bool GetMouseButtonUp(int index) => index == 0 && buttonUp;

        public static float GetAxis(string axis) => axis == "Mouse X" ? axisX : axis == "Mouse Y" ? axisY : 0f;

        public static void PressKey(KeyCode key) => keysDown.Add(key);

        public static void SetMouseButton(bool held)
        {
            buttonDown = held && !button;
            buttonUp = !held && button;
            button = held;
        }

        public static void SetAxes(float x, float y)
        {
            axisX = x;
            axisY = y;
            pointer = new Vector3(Mathf.Clamp(pointer.x + x, 0, Screen.width), Mathf.Clamp(pointer.y + y, 0, Screen.height));
        }

        internal static void endFrame()
        {
            keysDown.Clear();
            buttonDown = buttonUp = false;
            axisX = axisY = 0f;
        }

        internal static void reset()
        {
            endFrame();
            button = false;
            pointer = centre;
        }
    }
}
