/*
 * When a Player- or Enemy-tagged body hits this object, it shows an explosion effect and plays a
 * sound; one second later it tells Canvas that the player or the partner died.
 */
using UnityEngine;

public class TouchPlane : MonoBehaviour
{
    public GameObject Canvas;
    public GameObject effectPrefab;
    public AudioSource Source;
    public AudioClip bomb2;

    // Use this for initialization
    void Start ()
    {
        
    }

    void OnCollisionEnter(Collision other)
    {
        if (other.gameObject.tag == "Player")
        {
            GameObject effect = Instantiate(effectPrefab, other.transform.position, Quaternion.identity);
            Destroy(effect, 2f);
            Source.PlayOneShot(bomb2);
            // Invoke looks the method up by its name string, so renaming DelayMessage1 or
            // DelayMessage2 stops the death message without an error.
            Invoke("DelayMessage1", 1);
        }
        else if (other.gameObject.tag == "Enemy")
        {
            GameObject effect = Instantiate(effectPrefab, other.transform.position, Quaternion.identity);
            Destroy(effect, 2f);
            Source.PlayOneShot(bomb2);
            Invoke("DelayMessage2", 1);
        }
    }

    void DelayMessage1()
    {
        Canvas.SendMessage("PlayerDeadMessage");
    }

    void DelayMessage2()
    {
        Canvas.SendMessage("PartnerDeadMessage");
    }
}
