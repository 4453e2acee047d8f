// Stand-in for the Unity engine's keyboard input: the host in example/ sets, for each frame, the
// keys that went down in it and the directions held.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode { Z, X, C, Q, E, R }

    public static class Input
    {
        public static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        public static float horizontal, vertical;

        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);

        public static float GetAxisRaw(string axisName) => axisName switch
        {
            "Horizontal" => horizontal,
            "Vertical" => vertical,
            _ => throw new ArgumentException("Input Axis " + axisName + " is not set up"),
        };
    }
}
