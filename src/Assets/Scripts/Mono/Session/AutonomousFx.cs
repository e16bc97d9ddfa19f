/*
 * Plays a particle system and then destroys its own game object once no particle is left. This
 * happens either right after a non-looping play, or after a subclass stops a looping effect.
 */
using System.Collections;
using UnityEngine;

namespace Assets.Scripts.Mono.Session
{
    public class AutonomousFx : MonoBehaviour
    {
        [SerializeField]
        private ParticleSystem _globalParticleSystem;

        public void PlayFx()
        {
            _globalParticleSystem.Play(true);
            if (_globalParticleSystem.loop == false)
            {
                // A looping system never dies out on its own, so it is destroyed only after
                // StopParticleLooping.
                StartCoroutine(CoDestroyFxOnParticlesEnded());
            }
        }

        protected void StopParticleLooping()
        {
            _globalParticleSystem.Stop(true);
            StartCoroutine(CoDestroyFxOnParticlesEnded());
        }

        #region Coroutines
        private IEnumerator CoDestroyFxOnParticlesEnded()
        {
            yield return null; // Wait for the main particle system to fire

            while (_globalParticleSystem.IsAlive()) // While at least one particle is playing
            {
                yield return null;
            }

            Destroy(gameObject);
        }
        #endregion
    }
}
