    /*
     * Main menu that at Start applies saved quality, mixer values, master volume, fullscreen mode
     * and resolution from PlayerPrefs, using SettingsMenu's keys and static setters. When there is
     * no save, it only sets the default music level. Its buttons swap this canvas for the
     * game-choice, settings or credits canvas, or quit.
     */
    using StarterAssets;
    using UnityEngine;
    using UnityEngine.Audio;
    using UnityEngine.SceneManagement;

    public class StartGameScript : MonoBehaviour {

        public AudioMixer fxsoundmixer;
        public AudioMixer musicMixer;

        public Canvas settingsMenuCanvas;
        public Canvas creditsCanvas;
        public Canvas startGameChoiceCanvas;

        // Start is called before the first frame update
        void Start()
        {
            

            // This must come before setResolution below, which indexes this static array.
            SettingsMenu.resolutions = Screen.resolutions;
            initTwitchSettings();

            if (PlayerPrefs.HasKey("gameSaved"))
            {
                QualitySettings.SetQualityLevel(PlayerPrefs.GetInt(SettingsMenu.qualityLevelCst));
                musicMixer.SetFloat(SettingsMenu.volumeCst, PlayerPrefs.GetFloat(SettingsMenu.volumeCst));
                fxsoundmixer.SetFloat(SettingsMenu.FXVolumeCst, PlayerPrefs.GetFloat(SettingsMenu.FXVolumeCst));
                AudioListener.volume = PlayerPrefs.GetFloat(SettingsMenu.mainVolumeCst);

                // The fullscreen mode is applied before the resolution because setResolution
                // passes the current Screen.fullScreenMode to SetResolution.
                SettingsMenu.setFullScreenMode(PlayerPrefs.GetInt(SettingsMenu.fullScreenModeCst));
                SettingsMenu.setResolution(PlayerPrefs.GetInt(SettingsMenu.resolutionCst));
            } else
            {
                musicMixer.SetFloat(SettingsMenu.volumeCst, SettingsMenu.defaultMusicVolume);
            }
        }

        /// <summary>
        /// Static and guarded by the same save marker, so TwitchClient keeps its own values when
        /// nothing is saved.
        /// </summary>
        public static void initTwitchSettings()
        {
            if (PlayerPrefs.HasKey("gameSaved"))
            {
                TwitchClient.serverUrl = PlayerPrefs.GetString(SettingsMenu.serverUrlCst);
                TwitchClient.channelName = PlayerPrefs.GetString(SettingsMenu.channelNameCst);
                TwitchClient.username = PlayerPrefs.GetString(SettingsMenu.usernameCst);
            }
        }

        public void playGame()
        {
            gameObject.SetActive(false);
            startGameChoiceCanvas.gameObject.SetActive(true);
        }

        public void displaySettings()
        {
            gameObject.SetActive(false);
            settingsMenuCanvas.gameObject.SetActive(true);
        }


        public void displayCredits()
        {
            gameObject.SetActive(false);
            this.creditsCanvas.gameObject.SetActive(true);
        }

        public void exit()
        {
            Debug.Log("exit");
            // Application.Quit has no effect when run inside the editor.
            Application.Quit();
        }
    }
