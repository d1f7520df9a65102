using UnityEngine;

namespace UnityStandardAssets.Effects
{
    public class ParticleSystemMultiplier : MonoBehaviour
    {
        // a simple script to scale the size, speed and lifetime of a particle system
        public float multiplier = 1;
        

        // Use this for initialization
        private void Start()
        {
            ParticleSystem[] systems = GetComponentsInChildren<ParticleSystem>();
            foreach (ParticleSystem system in systems)
            {
                system.startSize *= multiplier;
                system.startSpeed *= multiplier;
                // Lerp halfway toward 1: a multiplier of 3 gives lifetime times 2, and 0.5 gives
                // times 0.75.
                system.startLifetime *= Mathf.Lerp(multiplier, 1, 0.5f);// make the lifetime less multiplidly, as it tends to look better this way
                // Clear then Play restarts each system so already-emitted particles take the new
                // values.
                system.Clear();
                system.Play();
                
            }
        }
    }
}
