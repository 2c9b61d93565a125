    /*
     * Holds shared audio clips, a particle system and a list of ResetableObject entries.
     * ResetObject calls ResetObject on each listed entry in list order. Each getter returns a
     * uniformly chosen clip from its own list.
     */
    using System.Collections.Generic;
    using System.Linq;
    using UnityEngine;

    public class ObjectFactory : MonoBehaviour {
        public AudioClip cannonFireAudio;
        public List<AudioClip> jumpAudioClip;
        public List<AudioClip> playerHitAudioClip;
        public List<AudioClip> playerDieAudioClip;
        public ParticleSystem particleOnDestroy;

        public List<ResetableObject> objectToReset = new List<ResetableObject>();

        public void ResetObject()
        {
            foreach(ResetableObject objectReset in objectToReset)
            {
                objectReset.ResetObject();
            }

        }

        public AudioClip getRandomJumpSound() {
            // The int overload of Random.Range excludes its upper bound, so the index runs from 0
            // to Count-1. Each list must therefore hold at least one clip.
            return jumpAudioClip[Random.Range(0, jumpAudioClip.Count)];
        }

        public AudioClip getRandomDieSound() {
            return this.playerDieAudioClip[Random.Range(0, playerDieAudioClip.Count)];
        }

        public AudioClip getRandomHitSound() {
            return this.playerHitAudioClip[Random.Range(0, playerHitAudioClip.Count)];
        }
    }
