/*
 * Keeps the camera at the offset from target it had at start, moving it with the target every
 * frame without rotating it.
 */
using UnityEngine;

public class Sub_Camera_XZ2 : MonoBehaviour
{
    public GameObject target;
    Vector3 offset, offset_O;
    float offset_deltaX, offset_deltaX2, offset_deltaZ;
    public float yVelocity, deltaX, deltaZ;
    public float smoothTime = 0.5f;

    void Start()
    {
        offset_O = transform.position - target.transform.position;
        offset = offset_O;
        offset_deltaX = offset_O.x - deltaX;
        offset_deltaX2 = offset_O.x + deltaX;
        offset_deltaZ = offset_O.z + deltaZ;
    }

    void Update()
    {
        // Any change to offset is undone here before the camera is positioned.
        if (offset != offset_O)
        {
            offset = offset_O;
        }
        transform.position = (target.transform.position + offset);
    }
}
