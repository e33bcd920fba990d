/*
 * Uses the same firing logic as player one, but on Space, with player two's shell from Plans_VS
 * and the muzzle from player two's controller. Both players can fire in the same frame because the
 * keys differ.
 */
using UnityEngine;

public class PlayerShotShel_VS2 : MonoBehaviour
{
    public float shotSpeed;
    public Transform muzzle;
    public Transform turret;
    public GameObject bulletPrefab;
    public float attackInterval;
    float lastAttackTime;
    public GameObject N_Shell2;
    public GameObject D_Shell2;
    public GameObject I_Shell2;
    public Transform Player2_VS;

    void Start()
    {
        // With no stored choice, bulletPrefab and attackInterval keep their Inspector values.
        if (Plans_VS.getPlayer2_Shell() != null)
        {
            this.bulletPrefab = Plans_VS.getPlayer2_Shell();

            if (bulletPrefab == D_Shell2)
            {
                attackInterval *= 1.5f;
            }

            if (bulletPrefab == I_Shell2)
            {
                attackInterval *= 1.2f;
            }

            if (Title.getPlayer1_Level() == 2)
            {
                attackInterval *= 0.8f;

                if (bulletPrefab == D_Shell2)
                {
                    attackInterval *= 1.2f;
                }

                if (bulletPrefab == I_Shell2)
                {
                    attackInterval *= 1;
                }
            }
        }
        
        PlayerController_VS2 controller = Player2_VS.GetComponent<PlayerController_VS2>();
        this.muzzle = controller.muzzle;
    }

    void Update()
    {
        // lastAttackTime starts at zero, so no shot fires until game time passes attackInterval.
        if (Input.GetKey(KeyCode.Space) && Time.time > lastAttackTime + attackInterval)
        {
            GameObject bullet = Instantiate(bulletPrefab, muzzle.position, muzzle.rotation);
            Rigidbody rid = bullet.GetComponent<Rigidbody>();
            rid.AddForce(muzzle.forward * shotSpeed);

            // 最終攻撃時間を更新する
            lastAttackTime = Time.time;
        }
    }
}
