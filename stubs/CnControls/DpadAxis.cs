// Replacement of CN Controls (CnControls): one axis of an on-screen d-pad.
using UnityEngine;

namespace CnControls
{
    public class DpadAxis : MonoBehaviour
    {
        // The axis value while the pad is held, 0 when let go.
        public float Value;

        public void Release()
        {
            Value = 0f;
        }
    }
}
