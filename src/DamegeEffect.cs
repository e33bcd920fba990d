/*
 * Retags this object PlayerShell whenever a particle collides with it.
 */
using UnityEngine;

public class DamegeEffect : MonoBehaviour
{

    void OnParticleCollision(GameObject objct)
    {
        gameObject.tag = "PlayerShell";
    }

}
