/*
 * Moves this UI marker to the screen point where the player's turret aims, and colours the
 * crosshair by the target. Each frame it re-reads muzzle, turret and body from the
 * PlayerController on Player, so values set for those fields in the Inspector are overwritten. A
 * ray from the muzzle along the turret's forward, limited to 1000 units and the mask layers,
 * places the marker and picks red for Enemy, green otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class AimImage2 : MonoBehaviour
{
    public Transform turret;
    public Transform Muzzle;
    public Transform TankBody;
    public Transform Player;
    public LayerMask mask;
    public Image AimImage;

    private RectTransform myRectTfm;

    // Start is called before the first frame update
    void Start()
    {
        // Start must run before Update, which writes to this cached RectTransform.
        myRectTfm = GetComponent<RectTransform>();
    }

    // Update is called once per frame
    void Update()
    {
        var PlayerController = Player.GetComponent<PlayerController>();
        Muzzle = PlayerController.muzzle;
        turret = PlayerController.Turret_Body.transform;
        TankBody = PlayerController.Tank_Body.transform;

        Ray ray = new Ray(Muzzle.position, turret.forward);
        Debug.DrawLine(Muzzle.position, turret.forward * 100, Color.green);
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit, 1000, mask))
        {
            Debug.DrawLine(Muzzle.position, turret.forward * 100, Color.red);
            // When the ray misses, neither position nor colour changes, so the marker stays at the
            // last hit.
            myRectTfm.position = RectTransformUtility.WorldToScreenPoint(Camera.main, hit.point);

            string tag = hit.transform.gameObject.tag;

            switch (tag)
            {
                case "Enemy":
                    AimImage.color = new Color(1, 0, 0, 1);
                    break;

                default:
                    AimImage.color = new Color(0.2f, 0.8f, 0.2f, 1);
                    break;
            }
        }
    }
}
