/*
 * Plays the attached particle system while inside a Water-tagged trigger and stops it on leaving.
 * Start stops it first so that nothing plays beforehand.
 */
using UnityEngine;

public class CubeParticle : MonoBehaviour
{
    private ParticleSystem particle;

    private void Start()
    {

        particle = GetComponent<ParticleSystem>();
        particle.Stop();
    }


    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Water")
        {
            particle.Play();
        }
    }
    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "Water")
        {
            particle.Stop();
        }
    }
}
