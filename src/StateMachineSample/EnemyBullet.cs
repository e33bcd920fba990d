/*
 * Flies a bullet forward at a fixed 50 units per second from spawn and plays its firing clip. On
 * its first collision it spawns an effect at the first contact point, pushes any struck rigidbody
 * with force 500 along its own forward axis, then destroys itself.
 */
using UnityEngine;

namespace StateMachineSample
{
    public class EnemyBullet : MonoBehaviour
    {

        public GameObject effectPrefab1;
        AudioSource cannon1Audio;
        public AudioClip cannon1;

        float speed = 50;
        float force = 500;

        // Use this for initialization
        void Start()
        {
            GetComponent<Rigidbody>().velocity = transform.forward * speed;

            cannon1Audio = GetComponent<AudioSource>();
            cannon1Audio.PlayOneShot(cannon1);
        }

        void OnCollisionEnter(Collision collision)
        {

            Vector3 pos = collision.contacts[0].point;
            Instantiate(effectPrefab1, pos, Quaternion.identity);

            if (collision.rigidbody != null)
            {
                //　相手のRigidbodyに力を加える
                collision.rigidbody.AddForce(transform.forward * force);
            }


            Destroy(gameObject);
        }

    }

}
