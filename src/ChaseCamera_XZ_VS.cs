/*
 * Keeps this camera at Player1's position plus an offset that starts as their separation at Start
 * and is eased each frame according to where Player2 lies relative to Player1 on the XZ plane.
 * When Player2 is much further to one side than ahead or behind (|x/z| > 2), offset x eases 20
 * units toward that side. When Player2 is more than 10 units behind without being that steep,
 * offset z eases 70 units back. Otherwise x and then z ease back to their base values, and the
 * offset's y never changes.
 */
using UnityEngine;

public class ChaseCamera_XZ_VS : MonoBehaviour
{
    public GameObject Player1;
    public GameObject Player2;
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
        offset_O = transform.position - Player1.transform.position;
        offset_deltaX = offset_O.x + 20;
        offset_deltaX2 = offset_O.x - 20;
        offset_deltaZ = offset_O.z - 70;
        offset = offset_O;

    }

    // Update is called once per frame
    void Update()
    {
        // The direction from Player1 to Player2; only its x and z are used.
        offset_Player = Player2.transform.position - Player1.transform.position;
        float x_slope = offset_Player.x;
        float z_slope = offset_Player.z;

        // Float division by a zero z_slope gives an infinity with x's sign, so Player2 directly to
        // one side counts as steep; when x is also zero, the NaN fails every comparison and the
        // camera returns to base.
        if (z_slope >= 0)
        {
            //奥で急な時
            if (((x_slope) / (z_slope)) > 2)
            {
                // While steep, a z pulled back below base eases forward again alongside the x
                // shift.
                if (offset_O.z > offset.z)
                {
                    // z eases with its own zVelocity, so the two SmoothDamp calls do not disturb
                    // each other's speed.
                    offset.z = Mathf.SmoothDamp(offset.z, offset_O.z, ref zVelocity, smoothTime);
                    offset.x = Mathf.SmoothDamp(offset.x, offset_deltaX, ref yVelocity, smoothTime);
                }
                else
                {
                    offset.x = Mathf.SmoothDamp(offset.x, offset_deltaX, ref yVelocity, smoothTime);
                }

            }
            //奥矢印以前にカメラがある

            else if (offset_O.x < offset.x - 0.01f)
            {
                // This return check sits between the two steep checks, so swinging from the +x
                // side to the -x side first brings x back within 0.01 of base before it heads for
                // base-20.
                offset.x = Mathf.SmoothDamp(offset.x, offset_O.x, ref yVelocity, smoothTime);
            }
            //-----------------------
            else if (((x_slope) / (z_slope)) < -2)
            {

                if (offset_O.z > offset.z)
                {
                    offset.z = Mathf.SmoothDamp(offset.z, offset_O.z, ref zVelocity, smoothTime);
                    offset.x = Mathf.SmoothDamp(offset.x, offset_deltaX2, ref yVelocity, smoothTime);
                }
                else
                {
                    offset.x = Mathf.SmoothDamp(offset.x, offset_deltaX2, ref yVelocity, smoothTime);
                }

            }



            else if (offset_O.x > offset.x + 0.01f)
            {
                offset.x = Mathf.SmoothDamp(offset.x, offset_O.x, ref yVelocity, smoothTime);
            }
            else
            {
                // With no steep angle and x within 0.01 of its base (its ease never lands exactly
                // there), z eases back to the starting offset; y never changes.
                offset.z = Mathf.SmoothDamp(offset.z, offset_O.z, ref zVelocity, smoothTime);
            }
        }
        else if (z_slope < -10 && Mathf.Abs((x_slope) / (z_slope)) <= 2)
        {
            // Example: Player2 at 5 on x and -20 on z from Player1 gives |x/z| = 0.25, so z eases
            // toward base-70; at -5 on z it falls through to the return-to-base steps instead.
            offset.z = Mathf.SmoothDamp(offset.z, offset_deltaZ, ref zVelocity, smoothTime);
        }
        //手前で急な時
        else if (((x_slope) / (z_slope)) < -2)
        {
            // With z_slope negative the ratio's sign flips, so < -2 here means Player2 far to +x,
            // which matches the base+20 target used in the z >= 0 branch.
            if (offset_O.z > offset.z)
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

        else if (offset_O.x < offset.x - 0.01f)
        {
            offset.x = Mathf.SmoothDamp(offset.x, offset_O.x, ref yVelocity, smoothTime);
        }

        //-----------------------
        else if (((x_slope) / (z_slope)) > 2)
        {

            if (offset_O.z > offset.z)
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

        else if (offset_O.x > offset.x + 0.01f)
        {
            offset.x = Mathf.SmoothDamp(offset.x, offset_O.x, ref yVelocity, smoothTime);
        }
        else
        {
            offset.z = Mathf.SmoothDamp(offset.z, offset_O.z, ref zVelocity, smoothTime);
        }

        // Applied every Update, so the camera moves with Player1 even once the offset has settled.
        transform.position = Player1.transform.position + offset;
    }
}
