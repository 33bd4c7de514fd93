// Stand-in for the CnControls input asset: a small working replacement. The host presses a virtual
// button, which reads as down for the next frame; the touchpad holds its sensitivity.
using UnityEngine;

namespace CnControls
{
    public static class CnInputManager
    {
        private static string _button;
        private static int _frame = -1;

        public static void PressButton(string buttonName)
        {
            _button = buttonName;
            _frame = Time.frameCount;
        }

        public static bool GetButtonDown(string buttonName) => buttonName == _button && _frame == Time.frameCount;
    }

    public class Touchpad : MonoBehaviour
    {
        public float Sensivity = 1f;
    }
}
