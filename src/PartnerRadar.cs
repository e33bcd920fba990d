/*
 * While an enemy or enemy ship stays inside this trigger, turns the root of the whole hierarchy to
 * face it on every physics step. When several are inside, the last call in that step decides the
 * facing.
 */
using UnityEngine;

public class PartnerRadar : MonoBehaviour {


        GameObject target;


        void OnTriggerStay(Collider other)
    {
        //味方機レーダーは敵をサーチしたら追尾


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
