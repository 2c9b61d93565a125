// The host's part: the game's two scenes, built in code from the project's classes and wired as
// the scripts expect (scenes are not written as files).
using System.Collections.Generic;
using System.Linq;
using BrokenVector.LowPolyFencePack;
using StarterAssets;
using TMPro;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
    // Assets, shared by both scenes.
    public static readonly AudioMixer fxMixer = new AudioMixer { name = "FX" };
    /// <summary>
    /// These are static, so a scene build never makes new mixers: StartGameScript and every
    /// SettingsMenu from either scene get these same two instances.
    /// </summary>
    public static readonly AudioMixer musicMixer = new AudioMixer { name = "Music" };

    public static void Register()
    {
        SceneManager.Register(0, BuildMainMenu);
        SceneManager.Register(1, BuildLevel);
    }

    /// <summary>
    /// Parenting keeps world position, so a child starts at the origin wherever its parent is. An
    /// inactive object, and everything under it, stays in GameObject.scene but is skipped by
    /// GameObject.Find and by the frame loop.
    /// </summary>
    private static GameObject Make(string name, GameObject parent = null, bool active = true)
    {
        GameObject gameObject = new GameObject(name);
        gameObject.transform.parent = parent?.transform;
        gameObject.SetActive(active);
        return gameObject;
    }

    private static T Make<T>(string name, GameObject parent = null, bool active = true) where T : Component
    {
        return Make(name, parent, active).AddComponent<T>();
    }

    /// <summary>
    /// The host's type command finds a field by this name, so the names passed here are the ones a
    /// command has to use.
    /// </summary>
    private static GameObject Field(string name, GameObject parent)
    {
        return Make<TMP_InputField>(name, parent).gameObject;
    }

    /// <summary>
    /// At value 0 the first option is shown. With no options, as for Resolution, any value clamps
    /// to 0.
    /// </summary>
    private static GameObject Dropdown(string name, GameObject parent, params string[] options)
    {
        TMP_Dropdown dropdown = Make<TMP_Dropdown>(name, parent);
        dropdown.AddOptions(options.ToList());
        return dropdown.gameObject;
    }

    /// <summary>
    /// The Image beside the Button makes Program.Show print the tab as fill 1, the default
    /// fillAmount.
    /// </summary>
    private static Button Tab(string name, GameObject parent)
    {
        Button button = Make<Button>(name, parent);
        button.gameObject.AddComponent<Image>();
        return button;
    }

    private static List<AudioClip> Clips(params string[] names)
    {
        return names.Select(name => new AudioClip { name = name }).ToList();
    }

    /// <summary>
    /// Only MainMenu starts active. StartGameChoice, Settings and Credits are built inactive, and
    /// the first two return to MainMenu's Canvas.
    /// </summary>
    private static void BuildMainMenu()
    {
        StartGameScript start = Make<StartGameScript>("MainMenu");
        Canvas mainMenu = start.gameObject.AddComponent<Canvas>();
        start.fxsoundmixer = fxMixer;
        start.musicMixer = musicMixer;

        StartGameChoice choice = Make<StartGameChoice>("StartGameChoice", null, false);
        choice.mainMenu = mainMenu;
        // ChannelInput is a child of the inactive choice object, so a type command naming it fails
        // with "no active object" until that object is activated.
        choice.ircChannel = Field("ChannelInput", choice.gameObject);
        start.startGameChoiceCanvas = choice.gameObject.AddComponent<Canvas>();
        start.settingsMenuCanvas = Settings(mainMenu).GetComponent<Canvas>();
        start.creditsCanvas = Make<Canvas>("Credits", null, false);
    }

    /// <summary>A hidden settings canvas that goes back to previousMenu.</summary>
    private static SettingsMenu Settings(Canvas previousMenu)
    {
        SettingsMenu settings = Make<SettingsMenu>("Settings", null, false);
        GameObject root = settings.gameObject;
        root.AddComponent<Canvas>();
        settings.previousMenu = previousMenu;
        settings.fxsoundmixer = fxMixer;
        settings.musicMixer = musicMixer;
        settings.generalPanel = Make("GeneralPanel", root);
        // ChatPanel starts inactive, so even after Settings is shown its four fields cannot be
        // found by name until ChatPanel is activated as well.
        settings.chatIrcPanel = Make("ChatPanel", root, false);
        settings.generalPanelBtn = Tab("GeneralTab", root);
        settings.chatIRCBtn = Tab("ChatTab", root);

        settings.resolutionsDrop = Dropdown("Resolution", settings.generalPanel);
        // The order fixes the indexes: 0 Fullscreen, 1 Borderless window, 2 Windowed.
        settings.screenModeDropDownObject = Dropdown("ScreenMode", settings.generalPanel, "Fullscreen", "Borderless window", "Windowed");
        settings.qualityDropDownObject = Dropdown("Quality", settings.generalPanel, "Low", "Medium", "High");
        settings.mainVolumeSlider = Make<Slider>("MainVolume", settings.generalPanel);
        settings.soundFxSlider = Make<Slider>("FXVolume", settings.generalPanel);
        settings.musicSlider = Make<Slider>("MusicVolume", settings.generalPanel);

        settings.ircServer = Field("IrcServer", settings.chatIrcPanel);
        settings.ircChannel = Field("IrcChannel", settings.chatIrcPanel);
        settings.login = Field("Login", settings.chatIrcPanel);
        settings.password = Field("Password", settings.chatIrcPanel);
        return settings;
    }

    private static void BuildLevel()
    {
        ObjectFactory factory = Make<ObjectFactory>("SingletonFactory");
        factory.cannonFireAudio = new AudioClip { name = "cannon" };
        factory.jumpAudioClip = Clips("jump1", "jump2");
        factory.playerHitAudioClip = Clips("hit1", "hit2");
        factory.playerDieAudioClip = Clips("die1", "die2");
        factory.particleOnDestroy = factory.gameObject.AddComponent<ParticleSystem>();

        GameObject hud = Make<Canvas>("HUD").gameObject;
        UIManager ui = hud.AddComponent<UIManager>();
        ui.timerText = Make<Text>("Timer", hud);
        ui.timerMillisecondText = Make<Text>("TimerMs", hud);
        ui.deathText = Make<Text>("Deaths", hud);
        ui.fpsText = Make<Text>("Fps", hud);
        ui.endChronoText = Make<TextMeshPro>("EndChrono", hud).gameObject;
        Make<MoveUi>("Shaker", hud);

        GameObject player = Make("Player");
        player.transform.position = new Vector3(0f, 1f, 0f);
        player.AddComponent<Animator>();
        Make<Rigidbody>("Ragdoll", player);
        player.AddComponent<StarterAssetsInputs>();
        // ThirdPersonController requires a CharacterController, so AddComponent adds one first.
        // ImpactReceiver's Awake finds it, and finds PlayerInfo too though PlayerInfo is added
        // later, because Awake runs only at the first Engine.Step.
        ThirdPersonController controller = player.AddComponent<ThirdPersonController>();
        player.AddComponent<ImpactReceiver>();
        player.AddComponent<PlayerInfo>().healthImage = Make<Image>("Health", hud);
        PlayerBonusMalusManager bonusMalus = player.AddComponent<PlayerBonusMalusManager>();
        bonusMalus.bonusInfo = Make<Text>("BonusInfo", hud);
        bonusMalus.bonusImageTime = Make<Image>("BonusTime", hud);
        bonusMalus.bonusImageProgress = Make<Image>("BonusProgress", hud);
        bonusMalus.malusInfo = Make<Text>("MalusInfo", hud);
        bonusMalus.malusImageTime = Make<Image>("MalusTime", hud);
        bonusMalus.malusImageProgress = Make<Image>("MalusProgress", hud);

        // The pause menu starts inactive. Its settings return to the pause canvas, and the
        // controller's Update toggles the menu through this field.
        PauseMenu pauseMenu = Make<PauseMenu>("PauseMenu", null, false);
        Canvas pauseCanvas = pauseMenu.gameObject.AddComponent<Canvas>();
        pauseMenu._thirdPersonController = controller;
        pauseMenu.settingsCanvas = Settings(pauseCanvas).GetComponent<Canvas>();
        pauseMenu.confirmLeaveCanvas = Make<Canvas>("ConfirmLeave", null, false);
        controller.pauseMenu = pauseMenu;

        TwitchClient twitch = Make<TwitchClient>("TwitchClient");
        GameObject chat = twitch.twitchUi = Make("ChatUI", hud);
        twitch.impactReceiver = bonusMalus;
        twitch.chatBox1 = Make<Text>("Chat1", chat);
        twitch.chatBox2 = Make<Text>("Chat2", chat);
        twitch.chatBox3 = Make<Text>("Chat3", chat);
        twitch.chatBox4 = Make<Text>("Chat4", chat);
        twitch.chatBox5 = Make<Text>("Chat5", chat);
        twitch.chatBox6 = Make<Text>("Chat6", chat);
        twitch.chatBox7 = Make<Text>("Chat7", chat);
        twitch.totalMessageText = Make<Text>("ChatTotal", chat);
        // Player already stands at (0, 1, 0), so these particles keep world position (0, 0, 0)
        // with local offset (0, -1, 0), and they follow the player from there.
        twitch.bonusParticle = Make<ParticleSystem>("BonusParticles", player);
        twitch.malusParticle = Make<ParticleSystem>("MalusParticles", player);
        twitch.bonusColor = new Color(0f, 1f, 0f);
        twitch.malusColor = new Color(1f, 0f, 0f);

        // Program.Argument hands on a named object's Collider. This Collider, like the spawner's
        // and the door's, lets a command pass the object as a message argument.
        MovePlatform platform = Make<MovePlatform>("Platform");
        platform.gameObject.AddComponent<Collider>();
        platform.transform.position = new Vector3(0f, 0f, 5f);
        platform.distanceToMoveX = 4;
        platform.speed = 2f;
        platform.timeToWait = 1f;

        SpawnCharette spawner = Make<SpawnCharette>("CartSpawner");
        spawner.gameObject.AddComponent<Collider>();
        spawner.transform.position = new Vector3(10f, 0f, 0f);
        // Destroy below only drops the cart from GameObject.scene. objectToSpawn still holds it,
        // and Object.Instantiate can copy it back in as Cart(Clone).
        spawner.objectToSpawn = Make("Cart");
        // The cart is a prefab: an asset, kept out of the scene.
        Object.Destroy(spawner.objectToSpawn);

        Make<DoorToggle>("Door").gameObject.AddComponent<Collider>();
        RandomStartAnimation windmill = Make<RandomStartAnimation>("Windmill");
        windmill.DelayBeforeStart = 2f;
        windmill.gameObject.AddComponent<Animation>();

        GameObject crate = Make("Crate");
        crate.transform.position = new Vector3(3f, 0f, 2f);
        // Awake records the start at the first frame step, after this position is set, so
        // ResetObject returns the crate to (3, 0, 2).
        factory.objectToReset.Add(crate.AddComponent<ResetableObject>());
    }
}
