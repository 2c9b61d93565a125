/*
 * Advances a running chrono each frame, showing it as hours, minutes and seconds with a separate
 * milliseconds field, next to the static death count and a smoothed frame rate.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/*
 * Gère les timer et les fps.
 */
public class UIManager : MonoBehaviour
{
    public static int death = 0;
    public Text timerText;
    public Text timerMillisecondText;
    public Text deathText;
    public Text fpsText;

    public GameObject endChronoText;
    public static float currentTime = 0;
    public static float timeToFinishGame = 0;
    private TextMeshPro textMeshEndChrono;
    public static float deltaTime = 0.0f;

    private void Start()
    {
        // Static fields outlive the scene, so each load starts the clock, deaths and frame average
        // from zero.
        death = 0;
        deltaTime = 0.0f;
        currentTime = 0;
        timeToFinishGame = 0;
        textMeshEndChrono = endChronoText.GetComponent<TextMeshPro>();
        DebugLeaderBoardScript.Init();
    }

    // Update is called once per frame
    private void Update()
    {
        currentTime += Time.deltaTime;
        time = toTimeString(currentTime);

        string msTimeText = toTimeMSString(currentTime);
        timerText.text = time + "            ";
        deathText.text = death + " death(s)";
        textMeshEndChrono.text = "" + time;
        timerMillisecondText.text = msTimeText;


        // Exponential average taking a tenth of each new frame time: starting from 0, a 0.02 s
        // frame gives 0.002, so early readings show too high an fps until it settles.
        deltaTime += (Time.deltaTime - deltaTime) * 0.1f;
        float fps = 1.0f / deltaTime;
        fpsText.text = (Mathf.Ceil(fps)).ToString();
    }


    private string time = "";

    public static String toTimeString(float time)
    {
        TimeSpan t = TimeSpan.FromSeconds(time);
        // Hours is the TimeSpan component, so the display wraps back to 00h after 24 hours.
        return string.Format("{0:D2}h {1:D2}m {2:D2}s", t.Hours, t.Minutes, t.Seconds);
    }

    public static String toTimeMSString(float time)
    {
        TimeSpan t = TimeSpan.FromSeconds(time);
        return string.Format("{0:D2}ms", t.Milliseconds);
    }
}
