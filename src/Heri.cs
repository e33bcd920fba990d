using UnityEngine;

/// <summary>
/// Spins about its local Y axis, frame-rate independent via deltaTime.
/// </summary>
public class Heri : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {
        //1秒間に270°回転
        transform.Rotate(new Vector3(0, 270, 0) * Time.deltaTime, Space.Self);
    }
}
