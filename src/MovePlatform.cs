    /*
     * Moves a platform back and forth between where it stands at Awake and that spot offset by the
     * three integer distances, at speed units per second on each axis whose distance is nonzero.
     * Awake fixes both end points and a direction flag per axis. Update steps each moving axis and
     * clamps it to the span. Once every moving axis has arrived, it waits timeToWait seconds, or a
     * random time, and then flips all directions. Colliders that enter the trigger are parented to
     * the platform so they ride along, and they are unparented on exit.
     */
    using UnityEngine;

    public class MovePlatform : MonoBehaviour {
        public float speed = 1f;
        public int distanceToMoveX;
        public int distanceToMoveY;
        public int distanceToMoveZ;
        public bool startMovePositiv = true;
        public float timeToWait;
        public bool randomWait = false;

        private Vector3 startPoint;
        private Vector3 endPoint;
        private Vector3 lowPoint;
        private Vector3 highPoint;
        private bool movePositivX;
        private bool movePositivY;
        private bool movePositivZ;
        private bool needMoveX;
        private bool needMoveY;
        private bool needMoveZ;
        private bool started = false;
        private float lastTime = 0;
        private float realTimeToWait = 0;

        private void Awake() {
            // Example: at (0,2,0) with distances (5,0,-3), endPoint is (5,2,-3); X moves up, Z
            // moves down and Y is skipped.
            this.endPoint = new Vector3(transform.position.x + distanceToMoveX, transform.position.y + distanceToMoveY, transform.position.z + distanceToMoveZ);
            this.movePositivX = distanceToMoveX > 0;
            this.movePositivY = distanceToMoveY > 0;
            this.movePositivZ = distanceToMoveZ > 0;
            this.needMoveX = (distanceToMoveX != 0);
            this.needMoveY = (distanceToMoveY != 0);
            this.needMoveZ = (distanceToMoveZ != 0);
            this.startPoint = transform.position;
            // Moving up an axis stops at the higher of the two points and moving down at the lower,
            // so a negative distance works as well.
            this.lowPoint = Vector3.Min(this.startPoint, this.endPoint);
            this.highPoint = Vector3.Max(this.startPoint, this.endPoint);
            // Once this is set, OnDrawGizmos draws the fixed path recorded here instead of a line
            // that follows the moving transform.
            this.started = true;
        }

        void Update() {
            // Each axis advances by speed times deltaTime in its own direction, and an axis with
            // zero distance keeps its value. Every axis moves at full speed, so when distances
            // differ the shorter axes arrive first and hold while the others finish.
            float posX = (needMoveX ? transform.position.x + (movePositivX ? 1 : -1) * speed * Time.deltaTime : transform.position.x);
            float posY = (needMoveY ? transform.position.y + (movePositivY ? 1 : -1) * speed * Time.deltaTime : transform.position.y);
            float posZ = (needMoveZ ? transform.position.z + (movePositivZ ? 1 : -1) * speed * Time.deltaTime : transform.position.z);
            
            bool testX = !needMoveX;
            bool testY = !needMoveY;
            bool testZ = !needMoveZ;

            // This holds only when all three distances are zero. After the first stop has set
            // realTimeToWait, this early return lets the counter run without touching the
            // position.
            if (testX && testY && testZ && realTimeToWait > 0) {
                lastTime += Time.deltaTime;
                if (lastTime < realTimeToWait) {
                    return;
                }
            }

            if (needMoveX) {
                if (movePositivX) {
                    // Overshoot within one frame is clamped to the higher point, so a large
                    // deltaTime cannot carry the platform past it.
                    testX = posX >= this.highPoint.x;
                    posX = (posX > this.highPoint.x) ? this.highPoint.x : posX;
                } else {
                    // Moving down, the target is the lower point, not the higher one.
                    testX = posX <= this.lowPoint.x;
                    posX = (posX < this.lowPoint.x) ? this.lowPoint.x : posX;
                }
            }
            if (needMoveY) {
                if (movePositivY) {
                    testY = posY >= this.highPoint.y;
                    posY = (posY > this.highPoint.y) ? this.highPoint.y : posY;
                } else {
                    testY = posY <= this.lowPoint.y;
                    posY = (posY < this.lowPoint.y) ? this.lowPoint.y : posY;
                }
            }
            if (needMoveZ) {
                if (movePositivZ) {
                    testZ = posZ >= this.highPoint.z;
                    posZ = (posZ > this.highPoint.z) ? this.highPoint.z : posZ;
                } else {
                    testZ = posZ <= this.lowPoint.z;
                    posZ = (posZ < this.lowPoint.z) ? this.lowPoint.z : posZ;
                }
            }

            transform.position = new Vector3(posX, posY, posZ);

            // Arrival needs every moving axis at its end, and non-moving axes start as true.
            // Example: with timeToWait 2 and no random wait, the platform sits at the end while
            // lastTime sums deltaTime. On the frame lastTime reaches 2, all flags flip and
            // lastTime resets. Flipping the flag of a non-moving axis has no effect because
            // needMove gates it.
            if (testX && testY && testZ) {
                if (this.randomWait) {
                    // Random.Range with a float returns a float in [1, timeToWait], drawn once on
                    // arriving at the end.
                    if (this.lastTime == 0) {
                        this.realTimeToWait = Random.Range(1 , this.timeToWait);
                    }
                } else {
                    this.realTimeToWait = this.timeToWait;
                }
                this.lastTime += Time.deltaTime;
                if (this.lastTime >= this.realTimeToWait) {
                    movePositivX = !movePositivX;
                    movePositivY = !movePositivY;
                    movePositivZ = !movePositivZ;
                    this.lastTime = 0;
                    return;
                }
            } else {
                // Any frame still in motion clears the counter, so the next stop counts from zero
                // and, with randomWait, draws a new wait.
                this.lastTime = 0;
            }
        }

        private void OnTriggerEnter(Collider other) {
            // The rider inherits the platform's movement as a child. On exit its parent is set to
            // null, which is the scene root, and not any parent it had before.
            other.gameObject.transform.parent = this.transform;
        }

        private void OnTriggerExit(Collider other) {
            other.gameObject.transform.parent = null;
        }

        private void OnDrawGizmos() {
            if (started) {
                Gizmos.DrawLine(this.startPoint, this.endPoint);
                Gizmos.DrawWireSphere(this.endPoint, 0.1f);
            } else {
                // Before Awake, for example in edit mode, the preview line follows the current
                // transform and the distance fields.
                Gizmos.DrawLine(transform.position, new Vector3(transform.position.x + distanceToMoveX, transform.position.y + distanceToMoveY, transform.position.z + distanceToMoveZ));
            }
        }
    }
