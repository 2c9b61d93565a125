    /*
     * Start-game choice panel that shows the saved channel name. It starts either with chat,
     * storing the typed channel in PlayerPrefs and TwitchClient, or solo. Both choices lock the
     * cursor and load scene index 1.
     */
    using TMPro;
    using UnityEngine;
    using UnityEngine.SceneManagement;

    public class StartGameChoice : MonoBehaviour
    {
        public Canvas mainMenu;
        public GameObject ircChannel;

        // Start is called before the first frame update
        void Start()
        {
            ircChannel.GetComponent<TMP_InputField>().text = PlayerPrefs.GetString(SettingsMenu.channelNameCst);
        }

        // Update is called once per frame
        void Update()
        {
        }

        public void startWithTwitchChat()
        {
            TwitchClient.solo = false;

            // The channel goes through PlayerPrefs, so the next Start prefills it and
            // SettingsMenu.saveData later writes it from TwitchClient.
            PlayerPrefs.SetString(SettingsMenu.channelNameCst, this.ircChannel.GetComponent<TMP_InputField>().text);
            TwitchClient.channelName = PlayerPrefs.GetString(SettingsMenu.channelNameCst);
            // Lock and hide the cursor.
            Cursor.lockState = CursorLockMode.Locked;
            Cursor.visible = false;
            // Loads by build index, so the game scene must be at position 1 in the build list.
            SceneManager.LoadScene(1);
        }

        public void startSolo()
        {
            TwitchClient.solo = true;

            // Lock and hide the cursor.
            Cursor.lockState = CursorLockMode.Locked;
            Cursor.visible = false;
            SceneManager.LoadScene(1);
        }

        public void backToMenu()
        {
            // Hides this panel and shows the main menu again, without changing any stored value.
            gameObject.SetActive(false);
            mainMenu.gameObject.SetActive(true);
        }
    }
