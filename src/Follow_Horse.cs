/*
 * Pulls this object toward m_target with a damped, spring-like step each frame.
 */
using UnityEngine;

public class Follow_Horse : MonoBehaviour {
    public Transform m_target;                           // 追跡するオブジェクト
    private Vector3 m_velocity;                         // 現在の速度
    public float m_speed = 0.5f;                          // 移動速度
    public float m_attenuation = 0.5f;                    // 減衰値（大きい方が収束が早い）

    void Update() {
        // 追跡対象がいない場合何もしない
        if (m_target != null) {
            // 現在位置から対象に行くまでの加速度を作る
            m_velocity += (m_target.position - this.transform.position) * m_speed;
            // 現在の速度を徐々に減衰させる
            m_velocity *= m_attenuation;
            // 現在の速度から現在位置を求める
            this.transform.position += m_velocity = m_velocity * Time.deltaTime;
        }
    }

}
