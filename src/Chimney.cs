/*
 * Sets up a dropped object with a lowered centre of mass and a marker effect 30 units above its
 * start. Every collision plays a clank, and touching anything tagged Enemy, Object, Shell or
 * EnemyShell removes the marker three seconds later.
 */
using UnityEngine;

public class Chimney : MonoBehaviour
{
    public GameObject effectPrefab;
    GameObject effect;
    public Vector3 Shott_Pos;
    public AudioClip kan;
    public AudioSource Source;
    private Rigidbody rb;
    /// <summary>
    /// Local offset from the pivot; -0.2 on y places the centre of mass below the pivot.
    /// </summary>
    public Vector3 center = new Vector3(0.0f, -0.2f, 0.0f);
    
    // Start is called before the first frame update
    void Start()
    {
        //Rigidbody
        rb = GetComponent<Rigidbody>();
        rb.centerOfMass = center;
        //上空にエフェクト生成
        Shott_Pos = transform.position;
        Shott_Pos.y = Shott_Pos.y + 30;
        // The effect has no parent, so it stays at this spawn point while the object moves.
        effect = Instantiate(effectPrefab, Shott_Pos, Quaternion.identity);
    }

    // Update is called once per frame
    void Update()
    {
        // 重心のデバッグ表示
        Debug.DrawLine(transform.position, transform.position + transform.rotation * center);
    }
    //当たった処理
    void OnCollisionEnter(Collision other)
    {
        // Source is not fetched in Start, so it must be assigned in the Inspector.
        Source.PlayOneShot(kan);
        // Collisions with other tags only play the clank; the marker stays.
        if (other.gameObject.tag == "Enemy")
        {
            Source.PlayOneShot(kan);
            //エフェクト削除
            Destroy(effect, 3.0f);
        }
        if (other.gameObject.tag == "Object")
        {
            Source.PlayOneShot(kan);
            //エフェクト削除
            Destroy(effect, 3.0f);
        }
        if (other.gameObject.tag == "Shell")
        {
            Source.PlayOneShot(kan);
            Destroy(effect, 3.0f);
        }
        if (other.gameObject.tag == "EnemyShell")
        {
            Source.PlayOneShot(kan);
            Destroy(effect, 3.0f);
        }
    }
}
