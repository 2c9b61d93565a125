    /*
     * While a PlayerInfo collider is inside this object's trigger, spawns a copy of objectToSpawn
     * at this position every spawnInterval seconds. Update slides each copy along world X at speed
     * and destroys it once it is more than maxDistance away on X. positivMove sets the direction,
     * and copies heading toward negative X are turned 180 degrees.
     */
    using System.Collections;
    using System.Collections.Generic;
    using UnityEngine;

    public class SpawnCharette : MonoBehaviour
    {
        public GameObject objectToSpawn;
        public float speed = 1f;
        public float spawnInterval = 2f;
        public float maxDistance = 30;
        public bool positivMove = true;

        private bool playerIn;
        private List<GameObject> gameObjectsToMove = new List<GameObject>();

        // Start is called before the first frame update
        void Start()
        {
           StartCoroutine(ThrowObject());
        }

        // Update is called once per frame
        void Update()
        {

            // Looping over a copy lets destroyed items be removed from the list during the loop.
            foreach (GameObject g in new List<GameObject>(this.gameObjectsToMove)) {

                // Only the X gap counts, so height or depth differences never trigger the removal.
                float distance = Mathf.Abs(g.transform.position.x - this.transform.position.x);
                if (distance > maxDistance) {
                    Destroy(g);
                    gameObjectsToMove.Remove(g);
                } else {
                    g.transform.position += new Vector3((positivMove ? 1 : -1) * speed * Time.deltaTime, 0, 0);
                }

            }
        }

        IEnumerator ThrowObject()
        {
            while (true)
            {
                // The wait comes first, so no spawn happens sooner than spawnInterval after Start.
                // The player must be inside when a wait ends for that spawn to happen.
                yield return new WaitForSeconds(spawnInterval);

                
                if (playerIn) {
                    GameObject go = Instantiate(objectToSpawn, transform.position, Quaternion.identity);
                    if (!positivMove) {
                        go.transform.eulerAngles += new Vector3(0f, 180f, 0f);
                    }
                    gameObjectsToMove.Add(go);
                }
            }
        }

        private void OnTriggerEnter(Collider other) {

            // Only colliders that carry a PlayerInfo change the flag, so other objects passing
            // through are ignored.
            if (other.GetComponent<PlayerInfo>() != null) {
                playerIn = true;
            }
        }

        private void OnTriggerExit(Collider other) {
            
             if (other.GetComponent<PlayerInfo>() != null)
             {
                playerIn = false;
             }
        }
    }
