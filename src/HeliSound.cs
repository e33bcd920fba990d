using UnityEngine;

public class HeliSound : MonoBehaviour
{
    public AudioSource Source;
    public AudioClip Sound;

    // Start is called before the first frame update
    void Start()
    {
        Source = GetComponent<AudioSource>();
    }

    /// <summary>
    /// Plays once per Player entry, and overlapping entries stack.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            Source.PlayOneShot(Sound);
        }
    }
}
