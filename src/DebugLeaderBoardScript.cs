using UnityEngine;

/*
 * Leaderboard d'une partie ; rien ne le lit encore.
 */
public class DebugLeaderBoardScript : MonoBehaviour
{
    public static void Init()
    {
        Debug.Log("leaderboard: new run");
    }
}
