    using UnityEngine;

    /// <summary>
    /// Shakes the object by 10 units on each axis every frame, alternating sign, so it returns to
    /// its start every two frames.
    /// </summary>
    public class MoveUi : MonoBehaviour
    {
        private int prevMoveX = 0;
        /// <summary>
        /// Starting at 1 makes the first Y step -10 while the first X step is +10.
        /// </summary>
        private int prevMoveY = 1;
        // Start is called before the first frame update
        void Start()
        {
        
        }

        // Update is called once per frame
        void Update() {
            int moveX = 10;
            if (prevMoveX > 0) {
                moveX *= -1;
            }
            int moveY = 10;
            if (prevMoveY > 0) {
                moveY *= -1;
            }

            gameObject.transform.position = new Vector3(gameObject.transform.position.x + moveX , gameObject.transform.position.y + moveY, gameObject.transform.position.z);

            prevMoveX = moveX;
            prevMoveY = moveY;
        }
    }
