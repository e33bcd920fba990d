using UnityEngine;

/// <summary>
/// Keeps this object at a fixed offset from "Patner_mini2" after each frame's movement.
/// </summary>
public class Follow_Partner : MonoBehaviour
{
    public GameObject Patner;
    public Vector3 offset;

    // Start is called before the first frame update
    void Start()
    {
        Patner= GameObject.Find("Patner_mini2");
        updatePostion();
    }

    // Update is called once per frame
    void LateUpdate()
    {
        updatePostion();
    }

    void updatePostion()
    {
        // Parent-space positions, so both objects need the same parent.
        transform.localPosition = Patner.transform.localPosition + offset;
    }
}
