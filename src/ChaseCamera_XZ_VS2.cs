/*
 * Keeps this camera at Player2's position plus an offset that starts as their separation at Start
 * and eases each frame by where Player2 lies relative to Player1 on the XZ plane. When the
 * separation is steep (|x/z| > 2), offset x eases 20 units toward Player1's side. When Player2
 * sits more than 10 units lower in z than Player1 without that steepness, offset z eases 70 units
 * up. Otherwise x and then z ease back to base.
 */
using UnityEngine;

public class ChaseCamera_XZ_VS2 : MonoBehaviour
{
    public GameObject Player2;
    public GameObject Player1;
    private Vector3 offset;
    private Vector3 offset_O;
    private Vector3 offset_Player;
    private float offset_deltaX;
    private float offset_deltaX2;
    private float offset_deltaZ;
    public float smoothTime = 2.0f;
    public float yVelocity = 0.0F;
    private float zVelocity;

    // Start is called before the first frame update
    void Start()
    {
        // The shifted positions are the base offset moved 20 to either side or 70 back.
        offset_O = transform.position - Player2.transform.position;
        offset_deltaX = offset_O.x - 20;
        offset_deltaX2 = offset_O.x + 20;
        offset_deltaZ = offset_O.z + 70;
        offset = offset_O;
    }

    // Update is called once per frame
    void Update()
    {
        // This is still Player2 minus Player1, so a positive x_slope means Player2 is on the +x
        // side of Player1.
        offset_Player = Player2.transform.position - Player1.transform.position;
        float x_slope = offset_Player.x;
        float z_slope = offset_Player.z;

        // A zero z_slope makes the ratio an infinity with x's sign, or NaN when x is also zero;
        // NaN fails every comparison and leads back to base.
        if (z_slope >= 0)
        {
        //奥で急な時
        if (((x_slope) / (z_slope)) > 2)
        {
            // Here z has been pushed above base, in the offset_deltaZ direction, so it eases back
            // down while x shifts.
            if (offset_O.z < offset.z)
            {
                offset.z = Mathf.SmoothDamp(offset.z, offset_O.z, ref zVelocity, smoothTime);
                offset.x = Mathf.SmoothDamp(offset.x, offset_deltaX, ref yVelocity, smoothTime);
            }
            else
            {
                offset.x = Mathf.SmoothDamp(offset.x, offset_deltaX, ref yVelocity, smoothTime);
            }

        }
        //奥矢印以前にカメラがある

        else if (offset_O.x > offset.x + 0.01f)
        {
            // This return check sits between the two steep checks, so an x left below base (toward
            // base-20) comes back within 0.01 before it can head for base+20.
            offset.x = Mathf.SmoothDamp(offset.x, offset_O.x, ref yVelocity, smoothTime);
        }
        //-----------------------
        else if (((x_slope) / (z_slope)) < -2)
        {

            if (offset_O.z < offset.z)
            {
                offset.z = Mathf.SmoothDamp(offset.z, offset_O.z, ref zVelocity, smoothTime);
                offset.x = Mathf.SmoothDamp(offset.x, offset_deltaX2, ref yVelocity, smoothTime);
            }
            else
            {
                offset.x = Mathf.SmoothDamp(offset.x, offset_deltaX2, ref yVelocity, smoothTime);
            }

        }



        else if (offset_O.x < offset.x - 0.01f)
        {
            offset.x = Mathf.SmoothDamp(offset.x, offset_O.x, ref yVelocity, smoothTime);
        }
        else
        {
            offset.z = Mathf.SmoothDamp(offset.z, offset_O.z, ref zVelocity, smoothTime);
        }
        }
        else if (z_slope < -10 && Mathf.Abs((x_slope) / (z_slope)) <= 2)
        {
            // Example: Player2 at 4 on x and -20 on z from Player1 gives |x/z| = 0.2, so z eases
            // toward base+70.
            offset.z = Mathf.SmoothDamp(offset.z, offset_deltaZ, ref zVelocity, smoothTime);
        }
        //手前で急な時
        else if (((x_slope) / (z_slope)) < -2)
        {
            if (offset_O.z < offset.z)
            {
                offset.z = Mathf.SmoothDamp(offset.z, offset_O.z, ref zVelocity, smoothTime);
                offset.x = Mathf.SmoothDamp(offset.x, offset_deltaX, ref yVelocity, smoothTime);
            }
            else
            {
                offset.x = Mathf.SmoothDamp(offset.x, offset_deltaX, ref yVelocity, smoothTime);
            }

        }
        //奥矢印以前にカメラがある

        else if (offset_O.x > offset.x + 0.01f)
        {
            offset.x = Mathf.SmoothDamp(offset.x, offset_O.x, ref yVelocity, smoothTime);
        }

        //-----------------------
        else if (((x_slope) / (z_slope)) > 2)
        {

            if (offset_O.z < offset.z)
            {
                offset.z = Mathf.SmoothDamp(offset.z, offset_O.z, ref zVelocity, smoothTime);
                offset.x = Mathf.SmoothDamp(offset.x, offset_deltaX2, ref yVelocity, smoothTime);
            }
            else
            {
                offset.x = Mathf.SmoothDamp(offset.x, offset_deltaX2, ref yVelocity, smoothTime);
            }

        }
        //奥矢印以前にカメラがある

        else if (offset_O.x < offset.x - 0.01f)
        {
            offset.x = Mathf.SmoothDamp(offset.x, offset_O.x, ref yVelocity, smoothTime);
        }
        else
        {
            offset.z = Mathf.SmoothDamp(offset.z, offset_O.z, ref zVelocity, smoothTime);
        }
        // Set every Update, so the camera tracks Player2 even once the offset has settled.
        transform.position = Player2.transform.position + offset;
    }
}
