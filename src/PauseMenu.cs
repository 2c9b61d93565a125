    /*
     * Shows and hides the pause canvas and its settings and leave-confirmation canvases, tracks
     * the paused state, and switches the cursor between locked and free. togglePauseMenu ignores
     * calls within half a second of the last open or close. Otherwise it calls continuePlay or
     * displayPauseMenu depending on gamePaused, and both of those record the time.
     */
    using StarterAssets;
    using UnityEngine;
    using UnityEngine.Audio;
    using UnityEngine.SceneManagement;

    public class PauseMenu : MonoBehaviour {
        public bool gamePaused = false;

        public Canvas settingsCanvas;
        public ThirdPersonController _thirdPersonController;
        private float lastPauseToggle = 0f;
        private float minPauseMenuSec = 0.5f;

        public Canvas confirmLeaveCanvas;

        public void backToMainMenu()
        {
            // The pause canvas is this game object, so swapping it for the confirmation canvas
            // changes panels but leaves gamePaused true.
            gameObject.SetActive(false);
            confirmLeaveCanvas.gameObject.SetActive(true);
        }

        public void displaySettings()
        {
            gameObject.SetActive(false);
            settingsCanvas.gameObject.SetActive(true);
        }

        public void continuePlay()
        {
            // Recording the time here also covers a close made by a button, so a toggle right
            // after the click is ignored.
            this.lastPauseToggle = Time.time;
            this.gamePaused = false;
            gameObject.SetActive(false);
            this.confirmLeaveCanvas.gameObject.SetActive(false);
            this.settingsCanvas.gameObject.SetActive(false);

            // Lock and hide the cursor.

            Cursor.lockState = CursorLockMode.Locked;
            Cursor.visible = false;
        }

        public void togglePauseMenu()
        {
            // Example: opened at time 10.0, a toggle at 10.3 is dropped, and one at 10.6 closes
            // the menu.
            if (Time.time - lastPauseToggle > minPauseMenuSec) { // prevent multiple toogle
                if (this.gamePaused)
                {
                    continuePlay();
                }
                else
                {
                    displayPauseMenu();
                }
            }
        }

        public void displayPauseMenu() {
            this.lastPauseToggle = Time.time;
            this.gamePaused = true;

            // Unlock the cursor.
            
            Cursor.lockState = CursorLockMode.None;
            Cursor.visible = true;

            gameObject.SetActive(true);
        }

        public void suicide() {
            // Goes through the ImpactReceiver on the controller's object, with an upward
            // direction.
            this._thirdPersonController.GetComponent<ImpactReceiver>().AddImpact(Vector3.up, 300, 10000000);
        }
    }
