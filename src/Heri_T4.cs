using UnityEngine;

/// <summary>
/// Same as Heri, but spins about the local X axis.
/// </summary>
public class Heri_T4 : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {
        //1秒間に270°回転
        transform.Rotate(new Vector3(270, 0, 0) * Time.deltaTime, Space.Self);
    }
}
