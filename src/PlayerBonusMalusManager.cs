    /*
     * Tracks a bonus and a malus counter, each with points and a level, and draws both on text and
     * fill images every frame. pushBonus and pushMalus add one point and level up when points
     * reach 2 to the power of the level. A level drops by one for each 60 seconds without a push,
     * counted in Unix seconds. useBonus spends one bonus point at most every 250 ms, and spending
     * below zero drops a level. The bonus level sets the controller's speed bonus at 0.3 per
     * level, and a malus level-up pushes the player upward.
     */
    using UnityEngine;
    using StarterAssets;
    using UnityEngine.UI;
    using System;

    public class PlayerBonusMalusManager : MonoBehaviour {
        /// <summary>
        /// Seconds a counter may go without a push before its level drops. The same value scales
        /// the time-fill images.
        /// </summary>
        private int timeToReachNextStep = 60;

        // BONUS
        private float currentBonus = 0f;
        private int currentLevelBonus = 0;
        /// <summary>
        /// Starting at zero, the first Update sees a huge elapsed time. It drops the level, which
        /// is then clamped back to 0, and restarts the timer at the current time.
        /// </summary>
        private long lastTimeBonusPushed = 0;

        // MALUS
        private float currentMalus = 0;
        private int currentLevelMalus = 0;
        private long lastTimeMalusPushed = 0;
        
        // TIME
        private long lastTimeBonusUsed = 0;

        // uin information
        public Text bonusInfo;
        public Image bonusImageTime;
        public Image bonusImageProgress;

        public Text malusInfo;
        public Image malusImageTime;
        public Image malusImageProgress;

        private ThirdPersonController _thirdPersonController;
        private ImpactReceiver impactReceiver;

        // Start is called before the first frame update
        void Start() {
            this._thirdPersonController = this.GetComponent<ThirdPersonController>();
            this.impactReceiver = this.GetComponent<ImpactReceiver>();
        }

        // Update is called once per frame
        void Update() {
            long nowEpoch = DateTimeOffset.Now.ToUnixTimeSeconds();

            // BONUS
            float currentTime = this.timeToReachNextStep - (nowEpoch - this.lastTimeBonusPushed);
            // The timer restarts on each drop, so the level falls by one per minute without pushes.
            if (currentTime < 0f) {
                currentLevelBonus -= 1;
                currentBonus = 0f;
                this.lastTimeBonusPushed = nowEpoch;
            }

            // Spending a point with zero points drops a level and refills the points to one below
            // the lower level's threshold. Example: at level 2 with 0 points, useBonus gives -1,
            // so the level becomes 1 and the points 2^1-1 = 1. At level 0 the refill is 2^-1-1 =
            // -0.5, which is clamped to 0, and the level is clamped back to 0.
            if (currentBonus < 0f) {
                currentLevelBonus -= 1;
                currentBonus = (Mathf.Pow(2f, currentLevelBonus) - 1);
                if (currentBonus < 0f) {
                    currentBonus = 0f;
                }
            }
            
            if (currentLevelBonus < 0) {
                currentLevelBonus = 0;
            }

            if (currentTime <= 0f) {
                currentTime = 0f;
                bonusImageTime.fillAmount = 0;
            } else {
                // Example: 45 seconds since the last push leaves 15, so the fill is 15/60 = 0.25.
                bonusImageTime.fillAmount = currentTime / timeToReachNextStep;
            }

            bonusImageProgress.fillAmount = currentBonus / Mathf.Pow(2f, currentLevelBonus);
            // Levels are shown one-based, with points over the current threshold; level 2 with 2
            // points reads "3", a new line, then "2/4".
            this.bonusInfo.text = (currentLevelBonus + 1).ToString() + "\n" + currentBonus.ToString() + "/" + Mathf.Pow(2f, currentLevelBonus).ToString();


            // MALUS
            float currentTimeMalus = this.timeToReachNextStep - (nowEpoch - this.lastTimeMalusPushed);
            if (currentTimeMalus < 0f) {
                currentLevelMalus -= 1;
                currentMalus = 0f;
                this.lastTimeMalusPushed = nowEpoch;
            }

            if (currentLevelMalus < 0) {
                currentLevelMalus = 0;
            }

            if (currentTimeMalus <= 0f) {
                currentTimeMalus = 0f;
                malusImageTime.fillAmount = 0;
            } else {
                malusImageTime.fillAmount = currentTimeMalus / timeToReachNextStep;
            }

            malusImageProgress.fillAmount = currentMalus / Mathf.Pow(2f , currentLevelMalus);
            this.malusInfo.text = (currentLevelMalus + 1).ToString() + "\n" + currentMalus.ToString() + "/" + Mathf.Pow(2f, currentLevelMalus).ToString();

            // At level 0 there is no level left to lose, so the time gauge is drawn full whatever
            // the timer says.
            if (currentLevelBonus == 0) {
                bonusImageTime.fillAmount = 1f;
            }

            if (currentLevelMalus == 0) {
                malusImageTime.fillAmount = 1f;
            }


            // Example: bonus level 2 gives a speed bonus of 0.6, and level 0 gives none.
            this._thirdPersonController.setSpeedBonus(currentLevelBonus * 0.3f);
        }

        public void useBonus() {
            long currentMilliTime = DateTimeOffset.Now.ToUnixTimeMilliseconds();
            // Calls within 250 ms of the last accepted one are dropped and do not reset the
            // cooldown.
            if (currentMilliTime - lastTimeBonusUsed > 250) {
                this.lastTimeBonusUsed = currentMilliTime;
                currentBonus -= 1;
            }
        }

        /// <summary>
        /// Leaving level n needs 2^n points: 1 at level 0, 2 at level 1, 4 at level 2. A level-up
        /// resets points to zero. The passed time restarts the decay timer, so callers must use
        /// Unix seconds, as Update does.
        /// </summary>
        public void pushBonus(long timeInSecond) {
            this.currentBonus += 1;
            if (currentBonus >= Mathf.Pow(2f, currentLevelBonus)) {
                this.currentBonus = 0;
                this.currentLevelBonus++;
            }

            this.lastTimeBonusPushed = timeInSecond;
        }

        public void pushMalus(long timeInSecond) {
            this.currentMalus += 1;
            if (currentMalus >= Mathf.Pow(2f, currentLevelMalus)) {
                this.currentMalus = 0;
                this.currentLevelMalus++;
                // The push is mostly upward, with a small random horizontal offset on X and Z.
                this.impactReceiver.AddImpact(new Vector3(UnityEngine.Random.Range(0.01f, 0.1f), 1f, UnityEngine.Random.Range(0.01f, 0.1f)), 120f);
            }

            this.lastTimeMalusPushed = timeInSecond;
        }
    }
