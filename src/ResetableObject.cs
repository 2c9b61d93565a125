    using UnityEngine;

    /// <summary>
    /// Remembers where the object woke; ResetObject puts it back there and shows it again.
    /// </summary>
    public class ResetableObject : MonoBehaviour {
        private Vector3 startPosition;
        private Vector3 startRotation;

        void Awake() {
            this.startPosition = transform.position;
            this.startRotation = transform.eulerAngles;
        }

        public void ResetObject() {
            transform.position = startPosition;
            transform.eulerAngles = startRotation;
            gameObject.SetActive(true);
        }
    }
