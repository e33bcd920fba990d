/*
 * Flies a shot straight along its forward axis from the moment it spawns and plays its firing
 * clip. On its first collision it spawns an effect at the first contact point, pushes any struck
 * rigidbody along the shot's forward axis, then destroys itself.
 */
using UnityEngine;

    public class EnemyBullet_NoBullet : MonoBehaviour {

        public GameObject effectPrefab1;
        AudioSource cannon1Audio;
        public AudioClip cannon1;

        public float speed = 100;
        public float force = 500;

        // Use this for initialization
        void Start()
        {
            // Sets velocity directly instead of adding force, so the shot moves at speed units per
            // second whatever its mass.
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
