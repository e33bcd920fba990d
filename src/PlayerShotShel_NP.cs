/*
 * Fires player one's shell while Return is held, at most once per attackInterval. The shell prefab
 * and the muzzle are fixed once in Start.
 */
using UnityEngine;

public class PlayerShotShel_NP : MonoBehaviour
{
    public Transform Player1_NP;
    public float shotSpeed;
    public Transform muzzle;
    public Transform turret;
    public GameObject bulletPrefab;
    public float attackInterval;
    float lastAttackTime;
    public GameObject N_Shell1;
    public GameObject D_Shell1;
    public GameObject Turret1;
    public GameObject BOSSPlayerShell_D;
    void Start()
    {
        this.N_Shell1 = Resources.Load("Bullet_VS") as GameObject;
        this.D_Shell1 = Resources.Load("BOSSPlayerShell_D") as GameObject;
        this.Turret1 = Resources.Load("Turret_1NP") as GameObject;
        // A shell chosen through Plans is used when present. If it is the same asset as the one
        // loaded from BOSSPlayerShell_D, the interval doubles, for example from 0.5 to 1 second.
        // Otherwise the Bullet_VS prefab is used.
        if (Plans.getPlayer1_Shell() != null)
        {
            this.bulletPrefab = Plans.getPlayer1_Shell();

            if (bulletPrefab == D_Shell1)
            {
                attackInterval *= 2;
            }
        }
        else
        {
            this.bulletPrefab = N_Shell1;
        }
        PlayerController_NP controller = Player1_NP.GetComponent<PlayerController_NP>();
        this.muzzle = controller.muzzle;
    }

    void Update()
    {
        // lastAttackTime starts at zero, so the first shot waits until game time passes
        // attackInterval.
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
