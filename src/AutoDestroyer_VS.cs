using UnityEngine;

/// <summary>
/// Removes its object delay seconds after it appears; a zero delay removes it at the end of the
/// first frame.
/// </summary>
public class AutoDestroyer_VS : MonoBehaviour
{
    public float delay;

    // Start is called before the first frame update
    void Start()
    {
        Destroy(gameObject, delay);
    }
}
