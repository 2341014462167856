// Replacement of CN Controls (CnControls): an on-screen button.
using UnityEngine;

namespace CnControls
{
    public class SimpleButton : MonoBehaviour
    {
        public bool IsPressed;

        public void Release()
        {
            IsPressed = false;
        }
    }
}
