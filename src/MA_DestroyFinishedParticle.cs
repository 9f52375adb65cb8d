/*
 * Destroys its own GameObject once the ParticleSystem on the same object is no longer alive.
 */
using UnityEngine;

public class MA_DestroyFinishedParticle : MonoBehaviour {

    void Awake() {
        useGUILayout = false;

        // The ParticleSystem is cached once here, so Update depends on one being on this object.
        particles = GetComponent<ParticleSystem>();
    }

    private ParticleSystem particles;

    void Update() {
        if (!particles.IsAlive()) {
            Destroy(gameObject);
        }
    }
}
