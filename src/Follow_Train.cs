/*
 * Moves an object toward m_target each frame with a spring-damper step. It also turns the object
 * to face the next of ten marker transforms whenever it enters a trigger named DestPoint_0 through
 * DestPoint_8. Turning changes only the facing; the position still follows m_target.
 */
using UnityEngine;

public class Follow_Train : MonoBehaviour
{
    // カメラが追従する目標
    public Transform m_target;

    // カメラ速度
    private Vector3 m_velocity;

    public float m_speed = 0.5f;
    public float m_attenuation = 0.5f;

    //目印依存
    public Transform DestPoint_0;
    public Transform DestPoint_1;
    public Transform DestPoint_2;
    public Transform DestPoint_3;
    public Transform DestPoint_4;
    public Transform DestPoint_5;
    public Transform DestPoint_6;
    public Transform DestPoint_7;
    public Transform DestPoint_8;
    public Transform DestPoint_9;

    // Update is called once per frame
    void Update()
    {
        // Lerpで補間してもいいけどバネ・ダンパモデルを使用
        m_velocity += (m_target.position - transform.position) * m_speed;
        // Velocity gains m_speed times the offset and is then damped by m_attenuation. With both
        // at 0.5 and an offset of 10 units, velocity gains 5 and is halved to 2.5.
        m_velocity *= m_attenuation;
        // The compound *= also writes the frame-scaled velocity back into m_velocity, so the next
        // frame starts from the value already multiplied by deltaTime.
        transform.position += m_velocity *= Time.deltaTime;
    }

    /// <summary>
    /// Markers are matched by GameObject name, so a renamed marker is ignored. Entering DestPoint_9
    /// or any other trigger leaves the facing as it is.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        // otherを他オブジェクトの情報を取得（例：名前）
        if (other.gameObject.name == "DestPoint_0")　//（注意）アタッチしたオブジェクトとの接触判定はNG！必ず別オブジェクトを配置して接触判定をすること！
        {
            transform.LookAt(DestPoint_1.position);
        }
        else if (other.gameObject.name == "DestPoint_1")
        {
            transform.LookAt(DestPoint_2.position);
        }
        else if (other.gameObject.name == "DestPoint_2")
        {
            transform.LookAt(DestPoint_3.position);
        }
        else if (other.gameObject.name == "DestPoint_3")
        {
            transform.LookAt(DestPoint_4.position);
        }
        else if (other.gameObject.name == "DestPoint_4")
        {
            transform.LookAt(DestPoint_5.position);
        }
        else if (other.gameObject.name == "DestPoint_5")
        {
            transform.LookAt(DestPoint_6.position);
        }
        else if (other.gameObject.name == "DestPoint_6")
        {
            transform.LookAt(DestPoint_7.position);
        }
        else if (other.gameObject.name == "DestPoint_7")
        {
            transform.LookAt(DestPoint_8.position);
        }
        else if (other.gameObject.name == "DestPoint_8")
        {
            transform.LookAt(DestPoint_9.position);
        }
    }
}
