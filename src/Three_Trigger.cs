/*
 * Keeps three enemies inactive until a Player-tagged object first enters this trigger, then
 * activates them and plays a sound. Trigger_ON stops any later entry from repeating this.
 */
using UnityEngine;

public class Three_Trigger : MonoBehaviour
{
    public GameObject Enemy1;
    public GameObject Enemy2;
    public GameObject Enemy3;

    public AudioSource Source;
    public AudioClip Enemy_Sound;
    private bool Trigger_ON;

    private void Start()
    {
        Enemy1.SetActive(false);
        Enemy2.SetActive(false);
        Enemy3.SetActive(false);
        Trigger_ON = false;
    }

    private void OnTriggerEnter(Collider other)
    {
        if (!Trigger_ON && other.gameObject.tag == "Player")
        {
            Enemy1.SetActive(true);
            Enemy2.SetActive(true);
            Enemy3.SetActive(true);
            Source.PlayOneShot(Enemy_Sound);
            Trigger_ON = true;

        }
    }
}
