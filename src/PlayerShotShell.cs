/*
 * Fires the player's shell whenever the look touchpad reports Fire and the reload interval has
 * passed, spawning bulletPrefab at the controller's muzzle pose. Start takes the shell prefab from
 * Plans and scales attackInterval once by the shell's name and the chosen level. The muzzle and
 * turret are fetched through overridable methods on every frame.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
using UnityEngine.UI;


public class PlayerShotShell : MonoBehaviour
{
    public float shotSpeed; // 弾は発射後、この速度で直進する

    public Transform muzzle; // 銃口
    public Transform turret; // タレット

    public GameObject bulletPrefab; // 弾のprefab
    public int Shell_Level;

    /// <summary>
    /// The base interval comes from the inspector. With 1.0 s, PlayerShell_D at level 1 gives 1.5
    /// s. PlayerShell_D_L2 at level 2 matches no level-1 name, then takes 0.8 and 1.2, giving 0.96
    /// s.
    /// </summary>
    public float attackInterval; // インターバルの間隔[sec]
    private float lastAttackTime; // 最後に弾を撃った時刻

    public Transform Player;

    public GameObject TurnAndLookTouchpad;


    void Start()
    {
        // With no shell in Plans, the inspector prefab and interval are kept unchanged.
        if (Plans.getPlayer1_Shell() != null)
        {
            bulletPrefab = Plans.getPlayer1_Shell();

            if (bulletPrefab.name == "PlayerShell_D")
            {
                attackInterval = attackInterval * 1.5f;
            }
            if (bulletPrefab.name == "PlayerShell_I")
            {
                attackInterval = attackInterval * 1.2f;
            }
            if (bulletPrefab.name == "PlayerShell_B")
            {
                attackInterval = attackInterval * 1.4f;
            }
            if (bulletPrefab.name == "PlayerShell_M")
            {
                attackInterval = attackInterval * 1.4f;
            }
            if (bulletPrefab.name == "PlayerShell_C")
            {
                attackInterval = attackInterval * 1f;
            }
            if (bulletPrefab.name == "PlayerShell_T")
            {
                attackInterval = attackInterval * 1.4f;
            }

            // Levels 2 and 3 apply 0.8 to any shell, then a further factor only for the matching
            // _L2 or _L3 name. Any other level adds nothing.
            if (Player1_Level() == 2)
            {
                attackInterval = attackInterval * 0.8f;

                if (bulletPrefab.name == "PlayerShell_D_L2")
                {
                    attackInterval = attackInterval * 1.2f;
                }
                if (bulletPrefab.name == "PlayerShell_I_L2")
                {
                    attackInterval = attackInterval * 1f;
                }
                if (bulletPrefab.name == "PlayerShell_B_L2")
                {
                    attackInterval = attackInterval * 1.2f;
                }
                if (bulletPrefab.name == "PlayerShell_M_L2")
                {
                    attackInterval = attackInterval * 1.1f;
                }
                if (bulletPrefab.name == "PlayerShell_C_L2")
                {
                    attackInterval = attackInterval * 0.8f;
                }
                if (bulletPrefab.name == "PlayerShell_T_L2")
                {
                    attackInterval = attackInterval * 1.2f;
                }
            }

            if (Player1_Level() == 3)
            {
                attackInterval = attackInterval * 0.8f;

                if (bulletPrefab.name == "PlayerShell_D_L3")
                {
                    attackInterval = attackInterval * 0.9f;
                }
                if (bulletPrefab.name == "PlayerShell_I_L3")
                {
                    attackInterval = attackInterval * 0.8f;
                }
                if (bulletPrefab.name == "PlayerShell_B_L3")
                {
                    attackInterval = attackInterval * 1f;
                }
                if (bulletPrefab.name == "PlayerShell_M_L3")
                {
                    attackInterval = attackInterval * 0.9f;
                }
                if (bulletPrefab.name == "PlayerShell_C_L3")
                {
                    attackInterval = attackInterval * 0.8f;
                }
                if (bulletPrefab.name == "PlayerShell_T_L3")
                {
                    attackInterval = attackInterval * 1f;
                }
            }
        }
    }


    // The level chosen on the stage select; the extra stages' shooter reads Title_EX's.
    protected virtual int Player1_Level()
    {
        return Title.getPlayer1_Level();
    }

    // The muzzle and turret of the player's controller; the extra stages' shooter reads
    // PlayerController_EX's.
    protected virtual void TakeMuzzle()
    {
        PlayerController status = Player.GetComponent<PlayerController>();
        muzzle = status.muzzle;
        turret = status.turret;
    }

    void Update()
    {
        // The muzzle is re-read each frame because the controller creates it at its own Start.
        TakeMuzzle();

        GameObject touchObj = TurnAndLookTouchpad;
        RectTransform rt = touchObj.GetComponent<RectTransform>();
        TouchPad tp = touchObj.GetComponent<TouchPad>();

        var turnAndLook = tp.Fire;

        // lastAttackTime starts at 0, so the first shot waits until Time.time exceeds
        // attackInterval. After that, shots are always more than attackInterval apart.
        if (turnAndLook && Time.time > this.lastAttackTime + attackInterval)
        {
            // The bullet spawns at the muzzle's position and rotation.
            GameObject bullet = (GameObject)Instantiate(bulletPrefab, muzzle.position, muzzle.rotation);
            this.lastAttackTime = Time.time; // 撃った時刻を更新
        }
    }
}
