    /*
     * Settings screen that fills the resolution dropdown from Screen.resolutions, loads saved
     * values into its controls, and applies changes through UI callbacks. Those callbacks set the
     * audio mixers, AudioListener volume, quality level, fullscreen mode and resolution. The
     * static key strings name PlayerPrefs entries and mixer parameters, and StartGameScript and
     * StartGameChoice use them as well. Once Start has loaded data, OnGUI writes every setting
     * back to PlayerPrefs on each GUI call. A second panel edits the TwitchClient connection
     * fields and reconnects the current client.
     */
    using System.Collections.Generic;
    using TMPro;
    using UnityEngine;
    using UnityEngine.Audio;
    using UnityEngine.UI;

    public class SettingsMenu : MonoBehaviour
    {
        /// <summary>
        /// PlayerPrefs keys. volumeCst and FXVolumeCst are also passed as exposed parameter names
        /// to the mixers.
        /// </summary>
        public static string serverUrlCst = "serverUrl";
        public static string channelNameCst = "channelName";
        public static string usernameCst = "username";
        public static string resolutionCst = "resolution";
        public static string qualityLevelCst = "qualityLevel";
        public static string volumeCst = "volume";
        /// <summary>
        /// The music mixer value used when nothing is saved; it is also the music slider's starting
        /// value in that case.
        /// </summary>
        public static float defaultMusicVolume = -25f;

        public static string FXVolumeCst = "FXVolume";
        public static string mainVolumeCst = "mainVolume";
        public static string fullScreenModeCst = "fullScreenMode";
    
        public AudioMixer fxsoundmixer;
        public AudioMixer musicMixer;
    
        public GameObject resolutionsDrop;
        public GameObject screenModeDropDownObject;
        public GameObject qualityDropDownObject;
    
        private TMP_Dropdown screenModeDropDown;
        private TMP_Dropdown resolutionsDropDown;
        private TMP_Dropdown qualityDropDown;
    
        public Slider mainVolumeSlider;
        public Slider soundFxSlider;
        public Slider musicSlider;
        
        /// <summary>
        /// Static so StartGameScript and the static setResolution can use it without an instance;
        /// both fill it from Screen.resolutions.
        /// </summary>
        public static Resolution[] resolutions;
    
        public Canvas previousMenu;

        public GameObject generalPanel;
        public GameObject chatIrcPanel;

        public Button generalPanelBtn;
        public  Color unactiveColor = Color.black;
        public  Color activeColor = Color.white;
        public Button chatIRCBtn;

        // IRC-TWITCH CHAT OPTIONS
        public GameObject ircServer;
        public GameObject ircChannel;
        public GameObject login;
        public GameObject password;

        /// <summary>
        /// Keeps OnGUI from saving until Start has filled the dropdowns and loaded the saved
        /// values. Without it, the controls' scene defaults would be written over the saved
        /// settings.
        /// </summary>
        private bool dataLoaded = false;

        private void Awake() {
            Debug.Log("awake !");
            
        }

        // Start is called before the first frame update
        public void Start () {

            // In solo mode the IRC tab button is hidden, so that panel cannot be opened.
            if (TwitchClient.solo) {
                this.chatIRCBtn.gameObject.SetActive(false);
            }

            resolutions = Screen.resolutions;


            int currentSelectedResolutionIndex = 0;
            resolutionsDropDown = resolutionsDrop.GetComponent<TMP_Dropdown>();
            screenModeDropDown = screenModeDropDownObject.GetComponent<TMP_Dropdown>();
            qualityDropDown = qualityDropDownObject.GetComponent<TMP_Dropdown>();

            resolutionsDropDown.ClearOptions();

            List<string> resolutionStringList = new List<string>();

            for (int i = 0; i < resolutions.Length; i++)
            {
                
                string resolutionString = resolutions[i].width.ToString()  + " x " + resolutions[i].height.ToString();
                resolutionStringList.Add(resolutionString);

                // Selects the entry matching the current width and height. If several match, for
                // example the same size at different refresh rates, the last one wins, and with no
                // match index 0 stays.
                if (resolutions[i].width == Screen.currentResolution.width)
                {
                    if (resolutions[i].height == Screen.currentResolution.height)
                    {
                        currentSelectedResolutionIndex = i;
                    }
                }
            }

            resolutionsDropDown.AddOptions(resolutionStringList);

            // This is only the initial pick; loadData, called next, replaces it with the saved
            // index when a save exists.
            resolutionsDropDown.value = currentSelectedResolutionIndex;
            resolutionsDropDown.RefreshShownValue();
            this.loadData();
            dataLoaded = true;

            initIRCInputField();
        }

        public void hideSettings()
        {
            gameObject.SetActive(false);
            if (previousMenu != null)
            {
                previousMenu.gameObject.SetActive(true);
            }
        }

        public void setMainVolume(float volume)
        {
            // This is the global listener volume, which is separate from the two mixers.
            AudioListener.volume = volume;
        }

        public void setVolumeFX(float volume)
        {
            this.fxsoundmixer.SetFloat(FXVolumeCst, volume);
        }

        public void setVolumeMusic(float volume)
        {
            musicMixer.SetFloat(volumeCst, volume);
        }

        public void setQuality(int qualityIndex)
        {
            QualitySettings.SetQualityLevel(qualityIndex);
        }

        /// <summary>
        /// Maps a dropdown index to a mode: 0 is exclusive fullscreen, 1 is fullscreen window, and
        /// any other value is windowed.
        /// </summary>
        public static void setFullScreenMode(int index)
        {
            FullScreenMode screenMode = FullScreenMode.ExclusiveFullScreen;
            if (index == 0)
            {
                screenMode = FullScreenMode.ExclusiveFullScreen;
            }
            else if (index == 1)
            {
                screenMode = FullScreenMode.FullScreenWindow;
            } else
            {
                screenMode = FullScreenMode.Windowed;
            }

            Screen.fullScreenMode = screenMode;
        }

        /// <summary>
        /// The index points into the static resolutions array, which must be filled before this
        /// call.
        /// </summary>
        public static void setResolution(int resolutionIndex)
        {
            Debug.Log("set resolution " + resolutionIndex.ToString());
            Resolution resolution = resolutions[resolutionIndex];
            Screen.SetResolution(resolution.width, resolution.height, Screen.fullScreenMode);
        }

        public void displayGeneralPanel()
        {
            this.chatIrcPanel.SetActive(false);
            this.generalPanel.SetActive(true);
            this.generalPanelBtn.GetComponent<Image>().color = this.activeColor;
            this.chatIRCBtn.GetComponent<Image>().color = this.unactiveColor;
        }

        public void displayChatIrcOptPanel()
        {
            // Refilling from TwitchClient each time the tab opens discards edits that were not
            // applied.
            initIRCInputField();
            this.generalPanel.SetActive(false);
            this.chatIrcPanel.SetActive(true);
            this.generalPanelBtn.GetComponent<Image>().color = this.unactiveColor;
            this.chatIRCBtn.GetComponent<Image>().color = this.activeColor;
        }

        public void initIRCInputField()
        {
            this.ircServer.GetComponent<TMP_InputField>().text = TwitchClient.serverUrl;
            this.ircChannel.GetComponent<TMP_InputField>().text = TwitchClient.channelName;
            this.login.GetComponent<TMP_InputField>().text = TwitchClient.username;
            this.password.GetComponent<TMP_InputField>().text = TwitchClient.password;
        }

        public void updateIRCConfiguration()
        {
            TwitchClient.serverUrl = ircServer.GetComponent<TMP_InputField>().text;
            TwitchClient.channelName = ircChannel.GetComponent<TMP_InputField>().text;
            TwitchClient.username = login.GetComponent<TMP_InputField>().text;
            TwitchClient.password = password.GetComponent<TMP_InputField>().text;

            Debug.Log("currentTwitchClient  = > " + TwitchClient.currentTwitchClient);
            // With a live client, disconnecting and connecting again makes it use the new fields.
            // With no client, the values simply wait in the static fields.
            if (TwitchClient.currentTwitchClient != null)
            {
                TwitchClient.currentTwitchClient.Disconnect();
                TwitchClient.currentTwitchClient.Connect();
            }
            

        }

        /// <summary>
        /// OnGUI can run several times per frame, so once data is loaded the settings are saved
        /// that often.
        /// </summary>
        public void OnGUI()
        {
            if (dataLoaded)
            {
                this.saveData();
            }
        }

        public void saveData()
        {
            // This marker key is what loadData, StartGameScript.Start and initTwitchSettings check
            // before reading any saved value.
            PlayerPrefs.SetInt("gameSaved", 1);
            PlayerPrefs.SetString(serverUrlCst, TwitchClient.serverUrl);
            PlayerPrefs.SetString(channelNameCst, TwitchClient.channelName);
            PlayerPrefs.SetString(usernameCst, TwitchClient.username);
           
            PlayerPrefs.SetInt(resolutionCst, this.resolutionsDropDown.value);

            PlayerPrefs.SetInt(qualityLevelCst, QualitySettings.GetQualityLevel());
    
            float currentVolume = defaultMusicVolume;
            musicMixer.GetFloat(volumeCst, out currentVolume);
            PlayerPrefs.SetFloat(volumeCst, currentVolume);

            float currentFXVolume = 1f;
            this.fxsoundmixer.GetFloat(FXVolumeCst, out currentFXVolume);
            PlayerPrefs.SetFloat(FXVolumeCst, currentFXVolume);
            PlayerPrefs.SetFloat(mainVolumeCst, AudioListener.volume);

            // Stored as 0 to 3. setFullScreenMode turns both 2 and 3 into Windowed when
            // StartGameScript reapplies the value.
            FullScreenMode screenMode = Screen.fullScreenMode;
            int fullScreenModeIndex = 0;
            if (screenMode == FullScreenMode.ExclusiveFullScreen) {
                fullScreenModeIndex = 0;
            }
            if (screenMode == FullScreenMode.FullScreenWindow) {
                fullScreenModeIndex = 1;
            }
            if (screenMode == FullScreenMode.MaximizedWindow) {
                fullScreenModeIndex = 2;
            }
            if (screenMode == FullScreenMode.Windowed) {
                fullScreenModeIndex = 3;
            }
            PlayerPrefs.SetInt(fullScreenModeCst, fullScreenModeIndex);
            
            PlayerPrefs.Save();
        }
        
        public void loadData() {
            if (PlayerPrefs.HasKey("gameSaved"))
            {
                

                screenModeDropDown.value = PlayerPrefs.GetInt(fullScreenModeCst);
                screenModeDropDown.RefreshShownValue();

                resolutionsDropDown.value = PlayerPrefs.GetInt(resolutionCst);
                resolutionsDropDown.RefreshShownValue();

                // The quality dropdown shows the live quality level, which StartGameScript has
                // already set from the saved key at startup.
                qualityDropDown.value = QualitySettings.GetQualityLevel();
                qualityDropDown.RefreshShownValue();

                mainVolumeSlider.value = PlayerPrefs.GetFloat(mainVolumeCst);
                soundFxSlider.value = PlayerPrefs.GetFloat(FXVolumeCst);
                musicSlider.value = PlayerPrefs.GetFloat(volumeCst);

            }
            else
            {
                // Without a save, only the music slider gets a value; the other controls keep
                // their scene values.
                this.musicSlider.value = defaultMusicVolume;
            }
        }
    }
