/*
 * Frames a target while keeping a boss in view, by easing the camera's offset from the target
 * according to where the boss lies relative to it. Start records the base offset and three shifted
 * positions, and raises the starting height. Update picks a case from the boss's relative x and z
 * and their ratio, then places the camera at the target plus the offset. After BOSSDeadMessage,
 * the camera drifts in x and z toward the boss at a fixed height, and GrayONMessage turns on the
 * grayscale effect that Start disabled.
 */
using UnityEngine;
using UnityStandardAssets.ImageEffects;

public class ChaseCamera_XZ : MonoBehaviour
{

    public GameObject target;
    public GameObject BOSS;
    public bool BOSS_live;

    private Vector3 offset;
    private Vector3 offset_O;
    private Vector3 offset_BOSS;
    private float offset_deltaX;
    private float offset_deltaX2;
    private float offset_deltaZ;
    public float yVelocity;
    public float smoothTime = 2f;

    public int Start_offset_Y;
    public float offset_distance;
    public bool Start_Zoom;
    private Rigidbody _rigidbody;
    void Start()
    {
        // The shifted positions are the base offset moved 20 to either side or 70 back.
        offset_O = transform.position - target.transform.position;
        offset_deltaX = offset_O.x + 20;
        offset_deltaX2 = offset_O.x - 20;
        offset_deltaZ = offset_O.z - 70;
        BOSS_live = true;

        offset = offset_O;
        // The camera begins Start_offset_Y above the base height, and the Start_Zoom step in
        // Update brings it back down.
        offset.y = offset.y + Start_offset_Y;
        Start_Zoom = true;
        _rigidbody = target.GetComponent<Rigidbody>();

      
        Grayscale GrayScale = GetComponent<Grayscale>();
        GrayScale.enabled = false;


    }

    void GrayONMessage()
    {


        Grayscale GrayScale = GetComponent<Grayscale>();
        GrayScale.enabled = true;

    }

    void BOSSDeadMessage()
    {

        BOSS_live = false;

    }

    void Update()
    {
        if (BOSS_live)
        {

            // Distance and direction from target to boss are recomputed every frame and drive the
            // height thresholds and side shifts below.
            offset_distance = Vector3.Distance(BOSS.transform.position, target.transform.position);

            offset_BOSS = BOSS.transform.position - target.transform.position;

            float offset_BOSS_x = offset_BOSS.x;
            float offset_BOSS_z = offset_BOSS.z;


           

            // The boss is level with or ahead of the target in z. An x-over-z ratio above 2 or
            // below -2 puts the boss well off to one side, and the camera slides 20 toward that
            // side. Example: relative (100, 40) gives 2.5, so x eases to base plus 20, and a
            // distance of about 108 leaves the height alone. When z is exactly 0, the float ratio
            // is infinite with the sign of x.
            if (offset_BOSS_z >= 0)
            {
                if ((offset_BOSS_x / offset_BOSS_z > 2))
                {
                    // If z sits below base, as the behind-the-boss case leaves it, z eases forward
                    // again while the side shift runs.
                    if (offset_O.z > offset.z)
                    {
                        // Height follows distance: beyond 120 it eases to 20 above base, under 50
                        // to 15 below, and in between it keeps its current value.
                        if (offset_distance > 120)
                        {

                            offset.y = Mathf.SmoothDamp(offset.y, offset_O.y + 20, ref yVelocity, smoothTime);
                            offset.z = Mathf.SmoothDamp(offset.z, offset_O.z, ref yVelocity, smoothTime);
                            offset.x = Mathf.SmoothDamp(offset.x, offset_deltaX, ref yVelocity, smoothTime);
                        }
                        else if (offset_distance < 50)
                        {

                            offset.y = Mathf.SmoothDamp(offset.y, offset_O.y - 15, ref yVelocity, smoothTime);
                            offset.z = Mathf.SmoothDamp(offset.z, offset_O.z, ref yVelocity, smoothTime);
                            offset.x = Mathf.SmoothDamp(offset.x, offset_deltaX, ref yVelocity, smoothTime);

                        }
                        else
                        {

                            offset.z = Mathf.SmoothDamp(offset.z, offset_O.z, ref yVelocity, smoothTime);
                            offset.x = Mathf.SmoothDamp(offset.x, offset_deltaX, ref yVelocity, smoothTime);
                        }

                    }

                    else
                    {
                        // z is already at or above base, so only x and the distance-driven height
                        // move.
                        if (offset_distance > 120)
                        {

                            offset.y = Mathf.SmoothDamp(offset.y, offset_O.y + 20, ref yVelocity, smoothTime);
                            offset.x = Mathf.SmoothDamp(offset.x, offset_deltaX, ref yVelocity, smoothTime);
                        }
                        else if (offset_distance < 50)
                        {

                            offset.y = Mathf.SmoothDamp(offset.y, offset_O.y - 15, ref yVelocity, smoothTime);
                            offset.x = Mathf.SmoothDamp(offset.x, offset_deltaX, ref yVelocity, smoothTime);

                        }
                        else
                        {

                            offset.x = Mathf.SmoothDamp(offset.x, offset_deltaX, ref yVelocity, smoothTime);
                        }


                    }
                }

                else if ((offset_BOSS_x / offset_BOSS_z < -2))
                {

                    // Mirror of the case above for a boss far to the negative-x side, with x
                    // easing toward base minus 20.
                    if (offset_O.z > offset.z)
                    {
                        if (offset_distance > 120)
                        {

                            offset.y = Mathf.SmoothDamp(offset.y, offset_O.y + 20, ref yVelocity, smoothTime);
                            offset.z = Mathf.SmoothDamp(offset.z, offset_O.z, ref yVelocity, smoothTime);
                            offset.x = Mathf.SmoothDamp(offset.x, offset_deltaX2, ref yVelocity, smoothTime);
                        }
                        else if (offset_distance < 50)
                        {

                            offset.y = Mathf.SmoothDamp(offset.y, offset_O.y - 15, ref yVelocity, smoothTime);
                            offset.z = Mathf.SmoothDamp(offset.z, offset_O.z, ref yVelocity, smoothTime);
                            offset.x = Mathf.SmoothDamp(offset.x, offset_deltaX2, ref yVelocity, smoothTime);

                        }
                        else
                        {

                            offset.z = Mathf.SmoothDamp(offset.z, offset_O.z, ref yVelocity, smoothTime);
                            offset.x = Mathf.SmoothDamp(offset.x, offset_deltaX2, ref yVelocity, smoothTime);
                        }


                    }
                    else
                    {
                        if (offset_distance > 120)
                        {

                            offset.y = Mathf.SmoothDamp(offset.y, offset_O.y + 20, ref yVelocity, smoothTime);
                            offset.x = Mathf.SmoothDamp(offset.x, offset_deltaX2, ref yVelocity, smoothTime);
                        }
                        else if (offset_distance < 50)
                        {

                            offset.y = Mathf.SmoothDamp(offset.y, offset_O.y - 15, ref yVelocity, smoothTime);
                            offset.x = Mathf.SmoothDamp(offset.x, offset_deltaX2, ref yVelocity, smoothTime);

                        }
                        else
                        {
                            offset.x = Mathf.SmoothDamp(offset.x, offset_deltaX2, ref yVelocity, smoothTime);

                        }

                    }

                }
                else if (offset_O.x < offset.x)
                {
                    // The boss is roughly ahead, but x is still shifted from base, so x eases
                    // back. Height uses the wider 150 and 80 thresholds here.
                    if (offset_distance > 150)
                    {

                        offset.y = Mathf.SmoothDamp(offset.y, offset_O.y + 20, ref yVelocity, smoothTime);
                        offset.x = Mathf.SmoothDamp(offset.x, offset_O.x, ref yVelocity, smoothTime);
                    }
                    else if (offset_distance < 80)
                    {

                        offset.y = Mathf.SmoothDamp(offset.y, offset_O.y - 15, ref yVelocity, smoothTime);
                        offset.x = Mathf.SmoothDamp(offset.x, offset_O.x, ref yVelocity, smoothTime);

                    }
                    else
                    {
                        offset.x = Mathf.SmoothDamp(offset.x, offset_O.x, ref yVelocity, smoothTime);
                    }

                }
                else if (offset_O.x > offset.x)
                {
                    if (offset_distance > 150)
                    {

                        offset.y = Mathf.SmoothDamp(offset.y, offset_O.y + 20, ref yVelocity, smoothTime);
                        offset.x = Mathf.SmoothDamp(offset.x, offset_O.x, ref yVelocity, smoothTime);
                    }
                    else if (offset_distance < 80)
                    {

                        offset.y = Mathf.SmoothDamp(offset.y, offset_O.y - 15, ref yVelocity, smoothTime);
                        offset.x = Mathf.SmoothDamp(offset.x, offset_O.x, ref yVelocity, smoothTime);

                    }
                    else
                    {
                        offset.x = Mathf.SmoothDamp(offset.x, offset_O.x, ref yVelocity, smoothTime);
                    }

                }
                else
                {
                    // This branch is reached only when x is exactly at base. At start the offset
                    // equals the base offset, so this is where the opening descent runs when the
                    // boss is roughly ahead, ending once within one unit of base height.
                    if (Start_Zoom)
                    {
                        offset.y = Mathf.SmoothDamp(offset.y, offset_O.y, ref yVelocity, smoothTime);
                        if (offset.y <= offset_O.y + 1)
                        {
                            Start_Zoom = false;
                        }
                    }
                    else if (offset_distance > 150)
                    {

                        // After the descent, x and z snap to base instead of easing. Height rises
                        // beyond 150, drops under 80, or returns to base in between.
                        offset.y = Mathf.SmoothDamp(offset.y, offset_O.y + 20, ref yVelocity, smoothTime);
                        offset.x = offset_O.x;
                        offset.z = offset_O.z;
                    }
                    else if (offset_distance < 80)
                    {

                        offset.y = Mathf.SmoothDamp(offset.y, offset_O.y - 15, ref yVelocity, smoothTime);
                        offset.x = offset_O.x;
                        offset.z = offset_O.z;

                    }
                    else
                    {
                        offset.y = Mathf.SmoothDamp(offset.y, offset_O.y, ref yVelocity, smoothTime);
                        offset.x = offset_O.x;
                        offset.z = offset_O.z;
                    }
                }
            }
    
            else if (offset_BOSS_z < -10 && Mathf.Abs(offset_BOSS_x / offset_BOSS_z) <= 5)
            {
                // The boss is more than 10 behind and at most 5 times as far sideways as behind,
                // so the camera pulls back 70 in z. Example: relative (30, -60) gives a ratio of
                // -0.5, so z eases to base minus 70.
                offset.z = Mathf.SmoothDamp(offset.z, offset_deltaZ, ref yVelocity, smoothTime);


            }
            else if ((offset_BOSS_x / offset_BOSS_z < -2))
            {
                // The boss is behind but close in z or far sideways. With negative z, a ratio
                // below -2 means positive x, so x eases toward base plus 20 on the boss's side,
                // and z first returns to base if it was pulled back.
                if (offset_O.z > offset.z)
                {
                    offset.z = Mathf.SmoothDamp(offset.z, offset_O.z, ref yVelocity, smoothTime);
                    offset.x = Mathf.SmoothDamp(offset.x, offset_deltaX, ref yVelocity, smoothTime);
                }
                else
                {
                    offset.x = Mathf.SmoothDamp(offset.x, offset_deltaX, ref yVelocity, smoothTime);

                }

            }
            else if (offset_O.x < offset.x)
            {
                // This is tested before the positive-ratio case, so a leftover shift to positive x
                // is undone first even when the boss lies toward negative x.
                offset.x = Mathf.SmoothDamp(offset.x, offset_O.x, ref yVelocity, smoothTime);

            }
            else if ((offset_BOSS_x / offset_BOSS_z > 2))
            {

                // A positive ratio with negative z means negative x, so x eases toward base minus
                // 20.
                if (offset_O.z > offset.z)
                {
                    offset.z = Mathf.SmoothDamp(offset.z, offset_O.z, ref yVelocity, smoothTime);
                    offset.x = Mathf.SmoothDamp(offset.x, offset_deltaX2, ref yVelocity, smoothTime);

                }
                else
                {
                    offset.x = Mathf.SmoothDamp(offset.x, offset_deltaX2, ref yVelocity, smoothTime);

                }

            }
            else if (offset_O.x > offset.x)
            {
                offset.x = Mathf.SmoothDamp(offset.x, offset_O.x, ref yVelocity, smoothTime);
            }
            else
            {
                // Reached only with z between -10 and 0, the ratio within ±2, and x at base. The
                // whole offset, height included, snaps to base.
                offset = offset_O;
            }

            // Every live-boss case ends here, so the camera keeps following the target and only
            // the offset changes.
            transform.position = target.transform.position + offset;
        }
        else
        {
            // After the boss-death message, x and z ease toward the boss's own position rather
            // than an offset from it, and the height stays where it was.
            float target_x = BOSS.transform.position.x;
            float target_z = BOSS.transform.position.z;
            float offset_x = transform.position.x;
            float offset_z = transform.position.z;
            float offset_y = transform.position.y;

            offset_z = Mathf.SmoothDamp(offset_z, target_z, ref yVelocity, smoothTime);
            offset_x = Mathf.SmoothDamp(offset_x, target_x, ref yVelocity, smoothTime);
            transform.position = new Vector3(offset_x, offset_y, offset_z);
        }


    }
}
