    /*
     * Holds the player's health and spawn point, drives the health bar, and handles death and
     * revival. damage subtracts health and plays a hit sound, or calls Die once health reaches
     * zero. Die plays a death sound, counts the death, unlocks an achievement, switches to ragdoll
     * and starts a 5-second coroutine. That coroutine restores health, ends the ragdoll, moves the
     * player to the spawn point and resets the factory's listed objects.
     */
    using System.Collections;
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.UI;

    public class PlayerInfo : MonoBehaviour
    {
        [SerializeField]
        public int maxHealth = 100;

        private int currentHealth;
        private CharacterController controller;
        public Vector3 spawnPoint;

        /// <summary>
        /// Found in Awake by the scene object name "SingletonFactory", which must carry an
        /// ObjectFactory component.
        /// </summary>
        private ObjectFactory objectFactory; // singleton scene
        private AudioSource audioSource;

        // uin 
        public Image healthImage;

        public bool isDead() {
            return this.currentHealth <= 0;
        }

        void Awake()
        {
            this.audioSource = gameObject.AddComponent<AudioSource>();
            
            // The spawn point is the position at Awake, and doRevive returns the player there.
            this.spawnPoint = gameObject.transform.position;
            this.currentHealth = this.maxHealth;
            this.controller = gameObject.GetComponent<CharacterController>();

            this.objectFactory = GameObject.Find("SingletonFactory").GetComponent<ObjectFactory>();
            this.EnableRagDoll(false);
        }

        /// <summary>
        /// With ragdoll off, the Animator drives the body and every child Rigidbody is kinematic
        /// with collisions off. Turning ragdoll on reverses both, so physics takes over.
        /// </summary>
        private void EnableRagDoll(bool ragdoll)
        {
            gameObject.GetComponent<Animator>().enabled = !ragdoll;

            Rigidbody[] bodyPart = gameObject.GetComponentsInChildren<Rigidbody>();
            foreach (Rigidbody body in bodyPart)
            {
                body.isKinematic = !ragdoll;
                body.detectCollisions = ragdoll;
            }
        }

        void Update()
        {
            if (this.isDead()) {
                this.healthImage.fillAmount = 0f;
                return;
            }
            this.healthImage.fillAmount = currentHealth / (float) this.maxHealth;
        }

        public void damage(int damage)
        {
            // Damage after death is ignored, so Die runs only once per life until doRevive
            // restores health.
            if (this.currentHealth <= 0) {
                return;
            }
            this.currentHealth -= damage;

            if (currentHealth <= 0) {
                this.Die();
            } else {
                this.audioSource.PlayOneShot(this.objectFactory.getRandomHitSound());
            }

            Debug.Log("Touch player ! " + this.currentHealth.ToString() + "/" + this.maxHealth.ToString());
        }

        public void Die()
        {
            Debug.Log("DIiiiiiie ! ");
            this.audioSource.PlayOneShot(this.objectFactory.getRandomDieSound());
            UIManager.death++;
            SteamStatsAndAchievements.UnlockAchievementAndStore(SteamStatsAndAchievements.Achievement.DIE_ONCE);
            this.EnableRagDoll(true);

            Rigidbody[] bodyPart = gameObject.GetComponentsInChildren<Rigidbody>();
            foreach (Rigidbody body in bodyPart)
            {
                // Each body part receives the controller's last velocity as a force, so the
                // ragdoll starts off in the player's direction of travel.
                body.AddForce(this.controller.velocity);
            }

            StartCoroutine(Revive());
        }

        public IEnumerator Revive()
        {
            yield return new WaitForSeconds(5f);

            doRevive();
        }

        public void doRevive()
        {
            this.currentHealth = this.maxHealth;
            this.EnableRagDoll(false);
            gameObject.transform.position = spawnPoint;
            Debug.Log("Revive");

            Debug.Log("Reset objects");
            objectFactory.ResetObject();
        }
    }
