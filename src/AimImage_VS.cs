/*
 * Each frame, casts a ray from Player's current muzzle along the turret's forward axis; when it
 * strikes a collider on the mask layers within 300 units, this reticle moves to that point's
 * screen position and AimImage turns red for objects tagged Enemy, green for anything else. On a
 * miss, position and color stay as they were.
 */
using UnityEngine;
using UnityEngine.UI;

public class AimImage_VS : MonoBehaviour {
    public Transform turret;
    public Transform Muzzle;
    public Transform TankBody;
    public Transform Player;
    public LayerMask mask;
    public Camera Camera_main;
    public Image AimImage;

    private RectTransform myRectTfm;

    void Start() {
        myRectTfm = GetComponent<RectTransform>();
    }

    // Update is called once per frame
    void Update() {
        // Muzzle and turret are read again every frame, so they track whichever parts the
        // controller references now; Player must carry PlayerController_VS.
        PlayerController_VS pC = Player.GetComponent<PlayerController_VS>();

        Muzzle = pC.muzzle;
        turret = pC.Turret_Body_VS.transform;
        TankBody = pC.Tank_Body_VS.transform;

        Ray ray = new Ray(Muzzle.position, turret.forward);
        Debug.DrawLine(Muzzle.position, turret.forward * 100f, Color.green);

        RaycastHit hit;

        if (Physics.Raycast(ray, out hit, 300f, mask)) {
            Debug.DrawLine(Muzzle.position, turret.forward * 100f, Color.red);
            myRectTfm.position = RectTransformUtility.WorldToScreenPoint(Camera_main, hit.point);

            string colltag = hit.transform.gameObject.tag;

            switch (colltag) {
                case "Enemy":
                    AimImage.color = new Color(1f, 0f, 0f, 1f);
                    break;
                default:
                    AimImage.color = new Color(0.2f, 0.8f, 0.2f, 1f);
                    break;
            }
        }
    }
}
