/*
 * Tints the crosshair image each frame by what lies ahead of this object: red when a ray hits an
 * Enemy-tagged object within 60 units, cyan for any other hit.
 */
using UnityEngine;
using UnityEngine.UI;

public class Aim : MonoBehaviour
{
    public Image aimImage;
    public Transform turret;
    // Update is called once per frame
    void Update()
    {
        Ray ray = new Ray(transform.position, transform.forward);
        Debug.DrawRay(transform.position, transform.forward * 30, Color.green);
        RaycastHit hit;
        // On a miss the colour stays as it was; the debug ray shows only 30 units, half the hit
        // range.
        if (Physics.Raycast(ray, out hit, 60))
        {
            string tag = hit.transform.gameObject.tag;
            switch (tag)
            {
                case "Enemy":
                    aimImage.color = new Color(1, 0, 0, 1);
                    break;
                default:
                    aimImage.color = new Color(0, 1, 1, 1);
                    break;
            }
        }
    }
}
