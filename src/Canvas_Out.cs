/*
 * Shows an edge icon for a target that is outside the main camera's view. Start shrinks the canvas
 * rectangle by half the icon's size on each side so that the icon stays fully inside it. Each
 * frame, Update hides the icon while the target is in view. Otherwise it maps a second camera's
 * viewport point for the target into that rectangle.
 */
using UnityEngine;
using UnityEngine.UI;

public class Canvas_Out : MonoBehaviour
{
    [SerializeField]
    public Transform target;
    [SerializeField]
    public Camera targetCamera;
    public Camera RaderCamera;
    [SerializeField]
    public RawImage icon;
    private Rect canvasRect;

    private readonly Rect rect = new Rect(0f, 0f, 1f, 1f);

    void Start()
    {
        // Half-size inset example: for a 100-wide icon on a canvas rect at x -960 with width 1920,
        // x becomes -910 and the width becomes 1820.
        canvasRect = ((RectTransform)icon.canvas.transform).rect;

        canvasRect.Set(
            canvasRect.x + icon.rectTransform.rect.width * 0.5f,
            canvasRect.y + icon.rectTransform.rect.height * 0.5f,
            canvasRect.width - icon.rectTransform.rect.width,
            canvasRect.height - icon.rectTransform.rect.height);
    }

    void Update()
    {
        if (target != null) { 

        var position = targetCamera.WorldToViewportPoint(target.position);
        // Whether the target is visible is judged with targetCamera, but the icon's placement
        // comes from RaderCamera's view of the same point.
        var rader_position = RaderCamera.WorldToViewportPoint(target.position);

        // Viewport x,y in 0..1 in front of the camera (z above 0) means on screen.
        if (rect.Contains(position) && position.z > 0) { icon.enabled = false; }

        else
        {
            icon.enabled = true;

            // Side bands snap to x 0.97 or 0.03 with y kept on the canvas; otherwise the icon sits
            // low at y 0.1.
            if (rader_position.x < 0.95f && rader_position.x > 0.7f && rader_position.y > 0.3f) { rader_position.x = 0.97f; rader_position.y = Mathf.Clamp01(rader_position.y); }
            else if (rader_position.x > 0.05f && rader_position.x < 0.3f && rader_position.y > 0.3f) { rader_position.x = 0.03f; rader_position.y = Mathf.Clamp01(rader_position.y); }
            else { rader_position.x = Mathf.Clamp01(rader_position.x); rader_position.y = 0.1f; }

            icon.rectTransform.anchoredPosition = Rect.NormalizedToPoint(canvasRect, rader_position);
        }
        }

    }
}
