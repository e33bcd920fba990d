/*
 * Keeps a fixed pool of bullet objects and launches them from the muzzle. Start builds MAX_BULLETS
 * inactive copies of pf_Bullet under this object, and FireBullet reuses the first inactive one. A
 * bullet becomes available again only once something deactivates it.
 */
using System.Collections.Generic;
using UnityEngine;

public class BulletGenerator : MonoBehaviour
{
    public GameObject pf_Bullet;
    public Transform muzzle;
    public float speed;
    public int MAX_BULLETS;
    private List<GameObject> list_Bullets = new List<GameObject>();

    // Start is called before the first frame update
    void Start()
    {
        //最初に指定した弾数までは作っておく
        for (int i = 0; i < MAX_BULLETS; i++)
        {
            GameObject go_Bullet;
            go_Bullet = (GameObject)Instantiate(pf_Bullet);
            go_Bullet.transform.parent = transform;
            go_Bullet.gameObject.SetActive(false);
            list_Bullets.Add(go_Bullet);
        }
    }

    //弾生成
    public GameObject FireBullet()
    {
        // Scans from index 0 and takes the first inactive bullet. When every bullet is active the
        // loop ends and null is returned, because the pool never grows past MAX_BULLETS.
        for (int i = 0; i < list_Bullets.Count; i++)
        {
            //非アクティブだったら使う
            if (list_Bullets[i].gameObject.activeSelf == false)
            {
                list_Bullets[i].transform.position = muzzle.position;
                list_Bullets[i].transform.rotation = muzzle.rotation;
                list_Bullets[i].GetComponent<Rigidbody>().velocity = list_Bullets[i].transform.forward * speed;
                list_Bullets[i].SetActive(true);

                return list_Bullets[i];
            }
        }
                return null;
     }
}
