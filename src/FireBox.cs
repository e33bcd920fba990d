/*
 * Models a destructible box that catches fire. Each Shell or EnemyShell hit plays a clank and
 * spends one objectHP; a hit at zero lights the fire effect, starts Bomberwait and destroys the
 * box after 20 seconds. Bomberwait tags the box EnemyShell for 0.1 s, then clears the tag and
 * spawns the explosion prefab. While objectHP is 0, touching a Player or Enemy pushes that body
 * and retags the box as a shell of the other side.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FireBox : MonoBehaviour
{
    public GameObject Effect_Fire;
    public AudioClip kan;
    public AudioClip Fire;
    public AudioSource Source;
    public AudioClip bomber;
    public GameObject BomberPrefab;
    public int objectHP;
    public float force;
    private Rigidbody rb;
    // Start is called before the first frame update
    void Start()
    {
        Source = GetComponent<AudioSource>();
        // The fire effect starts hidden and is switched on when the box ignites.
        Effect_Fire.SetActive(false);
    }

    void OnCollisionEnter(Collision other)
    {
        if (other.gameObject.tag == "Shell")
        {
            Source.PlayOneShot(kan);
            // Example: objectHP 2 takes three hits to ignite: 2 to 1, 1 to 0, then the third hit
            // at 0 sets it on fire.
            if (objectHP > 0)
            {
                objectHP--;

            }
            else
            {
                Source.PlayOneShot(Fire);
                Effect_Fire.SetActive(true);
                IEnumerator coroutine = Bomberwait();
                StartCoroutine(coroutine);
                Destroy(this.gameObject, 20.0f);
            }
        }
        if (other.gameObject.tag == "EnemyShell")
        {
            Source.PlayOneShot(kan);
            if (objectHP > 0)
            {
                objectHP--;

            }
            else
            {
                Source.PlayOneShot(Fire);
                Effect_Fire.SetActive(true);
                IEnumerator coroutine = Bomberwait();
                StartCoroutine(coroutine);
                Destroy(this.gameObject, 20.0f);
            }
        }
        if (other.gameObject.tag == "Player")
        {
            if (objectHP == 0)
            {
                gameObject.tag = "EnemyShell";
                // The push runs along this box's forward, not away from the contact, with the
                // Inspector-set force.
                other.rigidbody.AddForce(transform.forward * force);
            }
        }
        if (other.gameObject.tag == "Enemy")
        {
            if (objectHP == 0)
            {
                // The box lingers for up to 20 s after igniting, so these contacts can retag it
                // after Bomberwait cleared the tag.
                gameObject.tag = "Shell";
                other.rigidbody.AddForce(transform.forward * force);
            }
            
        }
    }
    IEnumerator Bomberwait()
    {
        yield return new WaitForSeconds(0.02f);
        gameObject.tag = "EnemyShell";
        yield return new WaitForSeconds(0.1f);
        gameObject.tag = "Untagged";
        //エフェクト生成
        GameObject effect = Instantiate(BomberPrefab, transform.position, Quaternion.identity);
        //エフェクト削除
        Destroy(effect, 0.5f);
    }
}
