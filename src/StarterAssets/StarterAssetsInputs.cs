using UnityEngine;
using UnityEngine.InputSystem;

namespace StarterAssets
{
    /// <summary>
    /// Holds the latest input state for other scripts to read. The On* methods are invoked by the
    /// Input System for the actions of the same name. Each field keeps its value until the next
    /// call.
    /// </summary>
    public class StarterAssetsInputs : MonoBehaviour
    {
        [Header("Character Input Values")]
        public Vector2 move;
        public Vector2 look;
        public bool jump;
        public bool sprint;

        public bool fly;

        public bool grapple;
        public bool menu;

        [Header("Movement Settings")]
        public bool analogMovement;

        [Header("Mouse Cursor Settings")]
        public bool cursorLocked = true;
        public bool cursorInputForLook = true;
        
        /*appeler par les input du joeur*/
        public void OnMove(InputValue value)
        {
            MoveInput(value.Get<Vector2>());
        }

        /*appeler par les input du joeur*/
        public void OnLook(InputValue value)
        {
            // When this is off, look input is dropped and look keeps its last value.
            if (cursorInputForLook)
            {
                LookInput(value.Get<Vector2>());
            }
        }

        /*appeler par les input du joeur*/
        public void OnJump(InputValue value)
        {
            JumpInput(value.isPressed);
        }

        /*appeler par les input du joeur*/
        public void OnSprint(InputValue value)
        {
            SprintInput(value.isPressed);
        }

        /*appeler par les input du joeur*/
        public void OnFly(InputValue value)
        {
            FlyInput(value.isPressed);
        }

        /*appeler par les input du joeur*/
        public void OnGrapple(InputValue value)
        {
            GrappleInput(value.isPressed);
        }

        /*appeler par les input du joeur*/
        public void OnMenu(InputValue value)
        {
            MenuInput(value.isPressed);
        }
        
        /*set move*/
        public void MoveInput(Vector2 newMoveDirection)
        {
            move = newMoveDirection;
        }

        /*set look*/
        public void LookInput(Vector2 newLookDirection)
        {
            look = newLookDirection;
        }

        /*set jump*/
        public void JumpInput(bool newJumpState)
        {
            jump = newJumpState;
        }

        /*set sprint*/
        public void SprintInput(bool newSprintState)
        {
            sprint = newSprintState;
        }

        /*set fly*/
        public void FlyInput(bool newFlyState)
        {
            fly = newFlyState;
        }

        /*set grapple*/
        public void GrappleInput(bool newGrappleState)
        {
            grapple = newGrappleState;
        }

        /*set menu*/
        public void MenuInput(bool menuState)
        {
            menu = menuState;
        }

        /*si le joueur perd le focus sur l'application (alt+tab par exemple), il faut relocker le curseur*/
        private void OnApplicationFocus(bool hasFocus)
        {
            // Runs on both gaining and losing focus and reapplies cursorLocked each time.
            SetCursorState(cursorLocked);
        }

        /*lock le curseur*/
        private void SetCursorState(bool newState)
        {
            Cursor.lockState = newState ? CursorLockMode.Locked : CursorLockMode.None;
        }
    }
}
