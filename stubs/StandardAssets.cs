// Stand-in for Unity's Standard Assets (UnityStandardAssets): CrossPlatformInput with this
// project's modified TouchPad, ImageEffects.Grayscale and the Utility namespace, written from what
// the game's scripts call. The host presses, drags and releases a pad (Host.cs).
using System.Collections.Generic;
using UnityEngine;

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static float GetAxis(string name) { return GetAxisRaw(name); }

        public static float GetAxisRaw(string name) { return axes.TryGetValue(name, out float v) ? v : 0f; }
    }

    /// <summary>
    /// An on-screen pad. Pressed, it sets m_Dragging and Fire; dragged, it drives its two virtual
    /// axes ("Horizontal"/"Vertical" for the move pad, "Mouse X"/"Mouse Y" for the aim pad) with the
    /// drag's offset; released, it clears them.
    /// </summary>
    public class TouchPad : MonoBehaviour
    {
        public string horizontalAxisName = "Horizontal";
        public string verticalAxisName = "Vertical";
        public bool m_Dragging;
        public bool Fire;

        internal void Press()
        {
            m_Dragging = true;
            Fire = true;
        }

        internal void Drag(float x, float y)
        {
            CrossPlatformInputManager.axes[horizontalAxisName] = x;
            CrossPlatformInputManager.axes[verticalAxisName] = y;
        }

        internal void Release()
        {
            m_Dragging = false;
            Fire = false;
            Drag(0f, 0f);
        }
    }
}

namespace UnityStandardAssets.ImageEffects
{
    /// <summary>The grey camera effect: it only holds whether it is enabled.</summary>
    public class Grayscale : Behaviour
    {
    }
}

namespace UnityStandardAssets.Utility
{
    // The scripts import this namespace but call nothing in it.
    internal static class Empty
    {
    }
}
