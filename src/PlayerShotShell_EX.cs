using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

/// <summary>
/// The extra stages' shooter: fires like PlayerShotShell, with the muzzle of PlayerController_EX,
/// since the extra stages' player has no PlayerController, and scales by Title_EX's level.
/// </summary>
public class PlayerShotShell_EX : PlayerShotShell
{
    private float lastAttackTime; // 最後に弾を撃った時刻

    protected override int Player1_Level()
    {
        return Title_EX.getPlayer1_Level();
    }

    void Update()
    {
        PlayerController_EX status = Player.GetComponent<PlayerController_EX>();
        muzzle = status.muzzle;
        turret = status.turret;

        TouchPad tp = TurnAndLookTouchpad.GetComponent<TouchPad>();

        if (tp.Fire && Time.time > this.lastAttackTime + attackInterval)
        {
            Instantiate(bulletPrefab, muzzle.position, muzzle.rotation);
            this.lastAttackTime = Time.time; // 撃った時刻を更新
        }
    }
}
