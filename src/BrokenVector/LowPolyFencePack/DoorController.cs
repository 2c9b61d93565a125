using UnityEngine;

namespace BrokenVector.LowPolyFencePack
{
    /// <summary>
    /// Each toggle swings the door about its Y axis: open by openAngle, then shut again.
    /// </summary>
    public class DoorController : MonoBehaviour
    {
        public float openAngle = 90f;

        private bool isOpen = false;

        public void ToggleDoor()
        {
            isOpen = !isOpen;
            transform.eulerAngles += new Vector3(0f, isOpen ? openAngle : -openAngle, 0f);
        }
    }
}
