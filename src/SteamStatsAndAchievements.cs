    using Steamworks;
    using UnityEngine;

    public class SteamStatsAndAchievements : MonoBehaviour {
        public enum Achievement {
            DIE_ONCE
        }

        /// <summary>
        /// Sets the achievement in Steam by its name and stores the stats.
        /// </summary>
        public static void UnlockAchievementAndStore(Achievement achievement) {
            SteamUserStats.SetAchievement(achievement.ToString());
            SteamUserStats.StoreStats();
        }
    }
