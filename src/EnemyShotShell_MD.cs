/*
 * Plays the tank cannon clip on start, then activates enemy1 and gives it a single push along this
 * object's forward axis, scaled by shotSpeed.
 */
using UnityEngine;

public class EnemyShotShell_MD : MonoBehaviour
{
    //タマのスピード

    public float shotSpeed;
    public GameObject enemy1;
    public GameObject enemy2;
    public GameObject enemy3;
    public GameObject enemy4;
    private AudioSource Source;
    public AudioClip cannon_tank;


    // Start is called before the first frame update
    void Start()
    {
        this.Source = GetComponent<AudioSource>();

        //タンクからの音
        this.Source.PlayOneShot(this.cannon_tank);

        enemy1.SetActive(true);
        Rigidbody rb1 = enemy1.GetComponent<Rigidbody>();
        rb1.AddForce(this.transform.forward * shotSpeed);
    }

}
