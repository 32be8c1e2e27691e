// Stand-in for Unity Standard Assets' CrossPlatformInput: a registry of virtual axes by name.
// GetAxis reads a registered virtual axis, otherwise the device axis from UnityEngine.Input.
// Only what src/ calls.
using System.Collections.Generic;
using UnityEngine;

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        private static readonly Dictionary<string, VirtualAxis> virtualAxes = new Dictionary<string, VirtualAxis>();

        public static bool AxisExists(string name)
        {
            return virtualAxes.ContainsKey(name);
        }

        /// <summary>Registers the axis under its name; a name already taken is refused (logged).</summary>
        public static void RegisterVirtualAxis(VirtualAxis axis)
        {
            if (virtualAxes.ContainsKey(axis.name))
            {
                Debug.LogError("There is already a virtual axis named " + axis.name + " registered.");
                return;
            }
            virtualAxes.Add(axis.name, axis);
        }

        /// <summary>The registered axis of that name, or null.</summary>
        public static VirtualAxis VirtualAxisReference(string name)
        {
            VirtualAxis axis;
            return virtualAxes.TryGetValue(name, out axis) ? axis : null;
        }

        public static float GetAxis(string name)
        {
            VirtualAxis axis;
            if (virtualAxes.TryGetValue(name, out axis))
                return axis.GetValue;
            return Input.GetAxis(name);
        }

        /// <summary>An axis whose value is set from code (touch controls).</summary>
        public class VirtualAxis
        {
            private float value;

            public string name { get; private set; }

            public VirtualAxis(string name)
            {
                this.name = name;
            }

            public void Update(float value)
            {
                this.value = value;
            }

            public float GetValue
            {
                get { return value; }
            }
        }
    }
}
