/*
 * Each frame, casts a ray from Player2's current muzzle along its turret's forward axis; on a hit
 * within 300 units on the mask layers, this reticle moves to the hit's screen position and
 * AimImage turns red over objects tagged Player, green over anything else. A miss leaves position
 * and color unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

public class AimImage_VS2 : MonoBehaviour {
    public Transform turret;
    public Transform Muzzle;
    public Transform TankBody;
    public Transform Player2;
    public LayerMask mask;
    public Camera Camera_main;
    public Image AimImage;

    private RectTransform myRectTfm;

    void Start()
    {
        myRectTfm = GetComponent<RectTransform>();
    }

    // Update is called once per frame
    void Update() {
        // Player2 must carry PlayerController_VS2; its muzzle and turret are read afresh every
        // frame.
        PlayerController_VS2 pC = Player2.GetComponent<PlayerController_VS2>();

        Muzzle = pC.muzzle;
        turret = pC.Turret_Body_VS2.transform;
        TankBody = pC.Tank_Body_VS2.transform;

        Ray ray = new Ray(Muzzle.position, turret.forward);
        Debug.DrawLine(Muzzle.position, turret.forward * 100f, Color.green);

        RaycastHit hit;

        if (Physics.Raycast(ray, out hit, 300f, mask)) {
            Debug.DrawLine(Muzzle.position, turret.forward * 100f, Color.red);
            myRectTfm.position = RectTransformUtility.WorldToScreenPoint(Camera_main, hit.point);

            string colltag = hit.transform.gameObject.tag;

            switch (colltag) {
                case "Player":
                    AimImage.color = new Color(1f, 0f, 0f, 1f);
                    break;
                default:
                    AimImage.color = new Color(0.2f, 0.8f, 0.2f, 1f);
                    break;
            }
        }
    }
}
