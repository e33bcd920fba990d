using UnityEngine;

public class ChaseCamera : MonoBehaviour
{
    // カメラが追跡する対象物
    public GameObject target;
    // カメラと対象物の間の相対位置
    private Vector3 offset;

    // Use this for initialization
    void Start()
    {
        // 相対位置を対象物の位置 - カメラの位置で初期化
        offset = transform.position - target.transform.position;
    }

    // Update is called once per frame
    void Update()
    {

        // カメラの座標を対象物の座標から相対距離を引いただけ移動させる

        transform.position = target.transform.position + offset;
    }
}
