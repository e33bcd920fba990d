/*
 * Fires player one's shell on Return at most once per attackInterval. The interval is scaled in
 * Start by shell type and player level.
 */
using UnityEngine;

public class PlayerShotShel_VS : MonoBehaviour
{
    public float shotSpeed;
    public Transform muzzle;
    public Transform turret;
    public GameObject bulletPrefab;
    public float attackInterval;
    float lastAttackTime;
    public GameObject N_Shell1;
    public GameObject D_Shell1;
    public GameObject I_Shell1;
    public Transform Player1_VS;
    void Start()
    {
        // With no choice stored in Plans_VS, bulletPrefab keeps its Inspector value and the
        // interval stays unscaled.
        if (Plans_VS.getPlayer1_Shell() != null)
        {
            this.bulletPrefab = Plans_VS.getPlayer1_Shell();

            if (bulletPrefab == D_Shell1)
            {
                attackInterval *= 1.5f;
            }

            if (bulletPrefab == I_Shell1)
            {
                attackInterval *= 1.2f;
            }

            if (Title.getPlayer1_Level() == 2)
            {
                attackInterval *= 0.8f;

                if (bulletPrefab == D_Shell1)
                {
                    attackInterval *= 1.2f;
                }

                if (bulletPrefab == I_Shell1)
                {
                    attackInterval *= 1;
                }
            }
        }

        // The muzzle comes from player one's controller and overrides the Inspector field.
        PlayerController_VS controller = Player1_VS.GetComponent<PlayerController_VS>();
        this.muzzle = controller.muzzle;
    }

    void Update()
    {
        if (Input.GetKey(KeyCode.Return) && Time.time > lastAttackTime + attackInterval)
        {
            GameObject bullet = Instantiate(bulletPrefab, muzzle.position, muzzle.rotation);
            Rigidbody rid = bullet.GetComponent<Rigidbody>();
            rid.AddForce(muzzle.forward * shotSpeed);

            // 最終攻撃時間を更新する
            lastAttackTime = Time.time;
        }
    }
}
