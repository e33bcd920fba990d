/*
 * Runs the attached particle system only while in collision contact with a Ground-tagged object.
 * Start stops it so that it begins silent.
 */
using UnityEngine;

public class CubeParticle_Ground : MonoBehaviour
{
    private ParticleSystem particle;

    private void Start()
    {

        particle = GetComponent<ParticleSystem >();
        particle.Stop();
    }


    private void OnCollisionEnter(Collision other)
    {
        if (other.gameObject.tag == "Ground")
        {
            particle.Play();
        }
    }
    private void OnCollisionExit(Collision other)
    {
        if (other.gameObject.tag == "Ground")
        {
            particle.Stop();
        }
    }
}
