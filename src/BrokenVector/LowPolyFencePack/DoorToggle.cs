/*
 * Clicking this object's collider toggles the door through the DoorController that
 * RequireComponent keeps on the same object, cached once in Awake.
 */
using UnityEngine;

namespace BrokenVector.LowPolyFencePack
{
    [RequireComponent(typeof(DoorController))]
    public class DoorToggle : MonoBehaviour
    {
        private DoorController doorController;

        private void Awake()
        {
            doorController = GetComponent<DoorController>();
        }

        private void OnMouseDown()
        {
            doorController.ToggleDoor();
        }
    }
}
