// Stand-in for the CnControls on-screen joystick: GetAxis returns what the player's `axis`
// command set.
using UnityEngine;

namespace CnControls
{
    public static class CnInputManager
    {
        public static float GetAxis(string axisName) => Engine.axes.TryGetValue(axisName, out var v) ? v : 0f;
    }
}
