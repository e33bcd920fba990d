using UnityEngine;

public class Follow_Car : MonoBehaviour
{
    public Transform target;
    /// <summary>
    /// The offset is in world space and ignores the car's rotation.
    /// </summary>
    public Vector3 offset = new Vector3(0.0f, 7.5f, 0.0f);

    /// <summary>
    /// Runs after every Update, so the car has already moved this frame.
    /// </summary>
    void LateUpdate()
    {
        // Set position of game object to the target's position, whatever it is
        // Allows us to change camera distance from car via Inspector and without any
        // loss of trackingperformance.
        transform.position = target.position + offset;
    }

    private void EnemyDeadMessage()
    {
        offset = new Vector3(0.0f, 0.0f, 0.0f);
    }
}
