/*
 * Follows a target at an eased offset while the boss lives. When the target crosses the Deep_x or
 * Deep_z line, the offset moves back and the camera pitches steeper. After a boss-death message,
 * the camera instead drifts in x and z over an Enemy-tagged object, keeping its height. Start
 * records the starting offset and pitch, Update reads the zone each frame, and GrayONMessage turns
 * on the grayscale effect that Start turned off.
 */
using UnityEngine;
using UnityStandardAssets.ImageEffects;

public class ChaseCamera_N_Stage : MonoBehaviour
{

    public GameObject target;
    public bool BOSS_live;
    public float Deep_x;
    public float Deep_z;

    private Vector3 offset;
    private Vector3 offset_O;
    private float offset_deltaZ;
    private float offset_deltaY;
    private float Rotation_O;
    private float Rotation_deltaX;
    private float Rotation_X;
    private Rigidbody _rigidbody;
    public float yVelocity;
    public float smoothTime = 2f;
    public int Start_offset_Y;
    public bool Start_Zoom;

    // Use this for initialization
    void Start()
    {
        offset_O = transform.position - target.transform.position;
        Rotation_O = transform.localEulerAngles.x;
        offset = offset_O;
        // Alternate zone targets: the offset 20 lower in z and the pitch 10 degrees larger.
        offset_deltaZ = offset.z - 20;
        Rotation_deltaX = Rotation_O + 10;
        BOSS_live = true;
        // The camera starts Start_offset_Y higher, and Start_Zoom eases it back down to the base
        // height in Update.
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

    void Update () {
        if (BOSS_live)
        {
        

            // When both coordinates are below their limits, the opening descent finishes first,
            // ending once within one unit of base height. After that, z and pitch ease back to
            // base if z had been pulled in.
            if ((Deep_x > target.transform.position.x) && (Deep_z > target.transform.position.z))
            {
                if (Start_Zoom)
                {
                    offset.y = Mathf.SmoothDamp(offset.y, offset_O.y, ref yVelocity, smoothTime);
                    if (offset.y <= offset_O.y + 1)
                    {
                        Start_Zoom = false;
                    }
                }
                else if (offset_O.z > offset.z)
                {
                    offset.z = Mathf.SmoothDamp(offset.z, offset_O.z, ref yVelocity, smoothTime);
                    transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.Euler(Rotation_O, 0, 0), 3 * Time.deltaTime);
                }


            }
           
            else if ((Deep_x > target.transform.position.x) && (Deep_z < target.transform.position.z))
            {
                // When the target is past exactly one limit, z eases toward the pulled-back offset
                // and the pitch turns toward the steeper angle at most 3 degrees per second.
                offset.z = Mathf.SmoothDamp(offset.z, offset_deltaZ, ref yVelocity, smoothTime);
                transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.Euler(Rotation_deltaX, 0, 0), 3 * Time.deltaTime);

            }

            else if ((Deep_x < target.transform.position.x) && (Deep_z > target.transform.position.z))
            {

                offset.z = Mathf.SmoothDamp(offset.z, offset_deltaZ, ref yVelocity, smoothTime);
                transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.Euler(Rotation_deltaX, 0, 0), 3 * Time.deltaTime);
           
            }

            // This runs every frame while the boss lives. Beyond both limits no branch runs, so
            // the last offset is kept.
            transform.position = target.transform.position + offset;
        }


        else if (target != null)
        {

            float offset_x = transform.position.x;
            float offset_z = transform.position.z;
            float offset_y = transform.position.y;
            float target_x = target.transform.position.x;
            float target_z = target.transform.position.z;

            
            offset_z = Mathf.SmoothDamp(offset_z, target_z, ref yVelocity, smoothTime);
            offset_x = Mathf.SmoothDamp(offset_x, target_x, ref yVelocity, smoothTime);
            transform.position = new Vector3(offset_x, offset_y, offset_z);
        }
    }

    void BOSSDeadMessage()
    {
        BOSS_live = false;
        // FindWithTag returns null when nothing carries the tag, and the null check in Update then
        // leaves the camera still. The drift smoothing becomes 1.5 times slower, so 2 becomes 3.
        target = GameObject.FindWithTag("Enemy");
        smoothTime = smoothTime * 1.5f;

    }

}
