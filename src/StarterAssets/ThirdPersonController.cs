using UnityEngine;

namespace StarterAssets
{
    /// <summary>
    /// Moves the player's CharacterController by the move input each frame, and toggles the pause
    /// menu while the menu input is held.
    /// </summary>
    [RequireComponent(typeof(CharacterController))]
    public class ThirdPersonController : MonoBehaviour
    {
        [Header("Player")]
        public float MoveSpeed = 2.0f;
        public float SprintSpeed = 5.0f;

        public PauseMenu pauseMenu;

        private float _speedBonus = 0f;
        private CharacterController _controller;
        private StarterAssetsInputs _input;

        private void Start()
        {
            _controller = GetComponent<CharacterController>();
            _input = GetComponent<StarterAssetsInputs>();
        }

        private void Update()
        {
            // x is sideways, y forward.
            float speed = (_input.sprint ? SprintSpeed : MoveSpeed) + _speedBonus;
            _controller.Move(new Vector3(_input.move.x, 0f, _input.move.y) * (speed * Time.deltaTime));

            // Polled every frame while held; togglePauseMenu ignores repeats within half a second.
            if (_input.menu)
            {
                pauseMenu.togglePauseMenu();
            }
        }

        /*appeler par PlayerBonusMalusManager*/
        public void setSpeedBonus(float speedBonus)
        {
            _speedBonus = speedBonus;
        }
    }
}
