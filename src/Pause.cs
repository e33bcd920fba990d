using UnityEngine;

/// <summary>
/// The normal stages' "PAUSE" object: it holds whether the stage is cleared, so that a death after
/// the clear shows no game over.
/// </summary>
public class Pause : MonoBehaviour
{
    public bool Clear = false;

    /// <summary>
    /// Received by SendMessage from DestroyBOSS and DestroyBOSS_T when the boss is destroyed.
    /// </summary>
    void NEXTMessage()
    {
        Clear = true;
    }
}
