// Stand-in for the CN Controls asset's input manager: its axes are the engine's Input axes.
using UnityEngine;

namespace CnControls
{
    public static class CnInputManager
    {
        public static float GetAxis(string axisName)
        {
            return Input.GetAxis(axisName);
        }
    }
}
