using UnityEngine;

/// <summary>
/// Keeps this object at a fixed offset from "Player_NP" after each frame's movement.
/// </summary>
public class Follow_NP : MonoBehaviour
{
    public GameObject Player1;
    public Vector3 offset;

    // Start is called before the first frame update
    void Start()
    {
        Player1 = GameObject.Find("Player_NP");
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
        transform.localPosition = Player1.transform.localPosition + offset;
    }
}
