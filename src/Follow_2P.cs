using UnityEngine;

/// <summary>
/// Keeps this object at a fixed offset from "Player2" after each frame's movement.
/// </summary>
public class Follow_2P : MonoBehaviour
{
    public GameObject Player2;
    public Vector3 offset;

    // Start is called before the first frame update
    void Start()
    {
        Player2 = GameObject.Find("Player2");
        updatePostion();
    }

    // Update is called once per frame
    void LateUpdate()
    {
        updatePostion();
    }

    void updatePostion()
    {
        // localPosition is used, so both must share a parent for this to act as world offset.
        transform.localPosition = Player2.transform.localPosition + offset;
    }
}
