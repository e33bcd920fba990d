/*
 * Turns the root of this object's hierarchy toward an enemy or enemy ship once as it enters this
 * trigger and once more as it leaves, without tracking it while it is inside. Other tags are
 * ignored.
 */
using UnityEngine;

public class PartnerRadar_InOut : MonoBehaviour {


    GameObject target;

    //入ってすぐに敵を追尾
    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Enemy"))
        {
                target = other.gameObject;
                transform.root.LookAt(target.transform.position);           
        }
        else if (other.CompareTag("Enemy_Ship"))
        {
                target = other.gameObject;
                transform.root.LookAt(target.transform.position);
            
        }


    }
    
    /// <summary>
    /// Facing a leaving target points the root at the spot where it crossed out of range.
    /// </summary>
    void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Enemy"))
        {

                target = other.gameObject;
                transform.root.LookAt(target.transform.position);
            
        }
        else if (other.CompareTag("Enemy_Ship"))
        {

            target = other.gameObject;
            transform.root.LookAt(target.transform.position);
            
        }

    }
}
