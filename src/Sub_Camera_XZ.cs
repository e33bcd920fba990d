/*
 * Keeps the camera at the offset from target it had at start. It slides that offset sideways by
 * deltaX or along z by deltaZ depending on where BOSS sits relative to target. Offsets change at
 * once while the boss is ahead (z >= 0) and ease through SmoothDamp while it is behind. Once BOSS
 * is gone, the camera returns to the start offset.
 */
using UnityEngine;

public class Sub_Camera_XZ : MonoBehaviour
{
    public GameObject target,BOSS;
    Vector3 offset,offset_O,offset_BOSS;
    float offset_deltaX,offset_deltaX2,offset_deltaZ;
   public float yVelocity,deltaX,deltaZ;
    public float smoothTime = 0.5f;

    void Start()
    {
        offset_O = transform.position - target.transform.position;
        offset = offset_O;
        offset_deltaX = offset_O.x + deltaX;
        offset_deltaX2 = offset_O.x - deltaX;
        offset_deltaZ = offset_O.z + deltaZ;
    }

    void Update() {
        // Unity's == reports a destroyed object as null, so this also covers a boss that has been
        // destroyed.
        if (BOSS == null) {
            offset = offset_O;
            transform.position = target.transform.position + offset;
            return;
        }

        offset_BOSS = BOSS.transform.position - target.transform.position;
        float bossXposition = offset_BOSS.x;
        float bossZposition = offset_BOSS.z;
        // When the boss is ahead, x/z above 5 means it is far out on +x, and offset_deltaX is
        // used. When it is behind, the same +x case gives x/z below -5, so both cases map to
        // offset_deltaX and the mirrored cases map to offset_deltaX2. Each else-if makes at most
        // one change per frame.
        if (bossZposition >= 0f){
            if(offset_O.z > offset.z) {
                offset.z = offset_O.z;
                }
            else if(bossXposition / bossZposition > 5f) {
                offset.x = offset_deltaX;
            }
            else if(offset_O.x < offset.x) {
                offset.x = offset_O.x;
            }
            else if(bossXposition / bossZposition < -5f) {
                offset.x = offset_deltaX2;
            }
            else if(offset_O.x > offset.x) {
                offset.x = offset_O.x;
            }
            else
                offset = offset_O;
        }
        else if(bossZposition < -10 && Mathf.Abs(bossXposition / bossZposition) <= 5f){ 
            // Example: boss 20 behind and 30 to the side gives a ratio of -1.5, so z eases toward
            // offset_O.z + deltaZ. yVelocity is shared by every SmoothDamp call here, for both x
            // and z.
            offset.z = Mathf.SmoothDamp(offset.z, offset_deltaZ, ref yVelocity, smoothTime);
        }
        else if(offset_O.z > offset.z) {
            offset.z = Mathf.SmoothDamp(offset.z, offset_O.z, ref yVelocity, smoothTime);
            }
        else if(bossXposition / bossZposition < -5f){
            offset.x = Mathf.SmoothDamp(offset.x, offset_deltaX, ref yVelocity, smoothTime);
        }
        else if(offset_O.x < offset.x) {
            offset.x = Mathf.SmoothDamp(offset.x, offset_O.x, ref yVelocity, smoothTime);
        }
        else if(bossXposition / bossZposition > 5f) {
            offset.x = Mathf.SmoothDamp(offset.x, offset_deltaX2, ref yVelocity, smoothTime);
        }
        else if(offset_O.x > offset.x) {
            offset.x = Mathf.SmoothDamp(offset.x, offset_O.x, ref yVelocity, smoothTime);
        }
        else {
            offset = offset_O;
        }

        transform.position = target.transform.position + offset;
    }
}
