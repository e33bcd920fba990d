using UnityEngine;

/// <summary>
/// The extra stages' shooter: fires like PlayerShotShell, with the muzzle of PlayerController_EX,
/// since the extra stages' player has no PlayerController, and scales by Title_EX's level.
/// </summary>
public class PlayerShotShell_EX : PlayerShotShell
{
    protected override int Player1_Level()
    {
        return Title_EX.getPlayer1_Level();
    }

    protected override void TakeMuzzle()
    {
        PlayerController_EX status = Player.GetComponent<PlayerController_EX>();
        muzzle = status.muzzle;
        turret = status.turret;
    }
}
