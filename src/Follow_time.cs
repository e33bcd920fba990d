/*
 * Eases this object toward m_target every frame. The offset feeds a velocity, the velocity is
 * damped, and the result is scaled by frame time and added to the position.
 */
using UnityEngine;

public class Follow_time : MonoBehaviour
{
    // カメラが追従する目標
    public Transform m_target;

    // カメラ速度
    private Vector3 m_velocity;

    public float m_speed = 0.5f;
    public float m_attenuation = 0.5f;

    // Update is called once per frame
    void Update()
    {
        // Lerpで補間してもいいけどバネ・ダンパモデルを使用
        m_velocity += (m_target.position - transform.position) * m_speed;
        m_velocity *= m_attenuation;
        transform.position += m_velocity *= Time.deltaTime;
    }
}
