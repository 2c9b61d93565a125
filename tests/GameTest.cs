// Shared by the tests: fresh saved settings, the host's scenes, and frames stepped on the stand-in.
using System.IO;
using StarterAssets;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest
{
    protected GameTest()
    {
        PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "game-tests-prefs.json");
        PlayerPrefs.DeleteAll();
        TwitchClient.solo = false;
        Scenes.Register();
    }

    protected static void Frames(int count, float deltaTime = 0.1f)
    {
        for (int i = 0; i < count; i++) Engine.Step(deltaTime);
    }

    protected static T Get<T>(string name)
    {
        return GameObject.Find(name).GetComponent<T>();
    }

    protected static GameObject Player => GameObject.Find("Player");

    protected static PauseMenu Pause => Get<ThirdPersonController>("Player").pauseMenu;

    /// <summary>Loads the level and runs its first frame, one second long.</summary>
    protected static void LoadLevel(bool solo = true)
    {
        TwitchClient.solo = solo;
        SceneManager.LoadScene(1);
        Engine.Step(1f);
    }
}
