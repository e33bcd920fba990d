/*
 * On start, caches the Renderer that RequireComponent guarantees and fetches PlayerHealth from the
 * scene object named Player1.
 */
using UnityEngine;

[RequireComponent(typeof(Renderer))]
public class MaterialChangeTester : MonoBehaviour
{

    private Renderer m_renderer;
    public GameObject myCube;

    void Start()
    {
        m_renderer = GetComponent<Renderer>();


        // "Player1"という名前のゲームオブジェクトを取得
        GameObject player = GameObject.Find("Player1");

        // プレイヤーの変数を取得
        PlayerHealth playerStatus = player.GetComponent<PlayerHealth>();


    }

    void Update()
    {

    }
}
