/*
 * Caches its ParticleSystem on Start and then logs a message every frame once the system's
 * playback time reaches six seconds.
 */
using UnityEngine;

public class stopParticle : MonoBehaviour
{
    private ParticleSystem pa;

    private void Start() {
        pa = GetComponent<ParticleSystem>();
    }

    private void Update()
    {
        if(pa.time >= 6f)
        {
            Debug.Log("hei");
        }
    }
}
