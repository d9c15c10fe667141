/*
 * Logs a message every frame once the particle system on the same object has played for six
 * seconds or more.
 */
using UnityEngine;

public class stopParticle : MonoBehaviour
{
    ParticleSystem pa;
    // Start is called before the first frame update
    void Start()
    {
        pa = GetComponent<ParticleSystem>();
    }

    // Update is called once per frame
    void Update()
    {
        if (pa.time >= 6)
        {
            Debug.Log("hei");
        }
    }
}
