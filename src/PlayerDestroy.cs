/*
 * Plays bomb1 on this object's AudioSource when Abomb1 is called; Start must already have cached
 * that source.
 */
using UnityEngine;

public class PlayerDestroy : MonoBehaviour {

    public AudioClip bomb1;
    AudioSource bomb1Audio;

    // Use this for initialization
    void Start()
    {
        bomb1Audio = GetComponent<AudioSource>();
    }
    public void Abomb1()
    {
        bomb1Audio.PlayOneShot(bomb1);

    }

}
