    /*
     * Sums knock-backs into one impact vector, which moves the CharacterController each frame
     * while its length exceeds 0.2 and then decays. The damage overload also hurts PlayerInfo.
     */
    using UnityEngine;

    /// <summary>
    /// Pushes the player along an impact that fades out within about a second.
    /// </summary>
    public class ImpactReceiver : MonoBehaviour {
        private Vector3 impact = Vector3.zero;
        private CharacterController controller;
        private PlayerInfo playerInfo;

        void Awake() {
            this.controller = GetComponent<CharacterController>();
            this.playerInfo = GetComponent<PlayerInfo>();
        }

        void Update() {
            if (impact.magnitude > 0.2f) {
                controller.Move(impact * Time.deltaTime);
            }
            // At 60 frames a second each frame keeps 11/12 of the impact, so a force of 10 stops
            // moving the player after 45 frames.
            impact = Vector3.Lerp(impact, Vector3.zero, 5f * Time.deltaTime);
        }

        public void AddImpact(Vector3 direction, float force) {
            impact += direction.normalized * force;
        }

        public void AddImpact(Vector3 direction, float force, int damage) {
            this.AddImpact(direction, force);
            this.playerInfo.damage(damage);
        }
    }
