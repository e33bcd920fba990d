/*
 * Hands out bullet objects posed at Shott, reusing deactivated ones and creating more on demand.
 * getBullet and releaseBullet share pooledGameObjects, which Start must create before any
 * getBullet call. releaseBullet only deactivates the object, and that is what marks it as
 * reusable.
 */
using System.Collections.Generic;
using UnityEngine;

public class Bullet_Pool : MonoBehaviour {

    private static Bullet_Pool _instance;
    public GameObject Bullet;
    public GameObject Shott;
    private Vector3 originalPos;
    private Quaternion originalRotation;
    private List<GameObject> pooledGameObjects;
    private int BulletNum = 0;

        public static Bullet_Pool instance
        {
            get
            {
                // Searches the scene on every access instead of keeping the first result, so it
                // returns whichever Bullet_Pool is present at that moment.
                _instance = Object.FindObjectOfType(typeof(Bullet_Pool)) as Bullet_Pool;
            return _instance;
        }
    }

    void Start()
    {
        // The spawn pose is captured here; getBullet takes Shott's pose anew for each shell.
        originalPos = Shott.transform.position;
        originalRotation = Shott.transform.rotation;
        pooledGameObjects = new List<GameObject>();
        }
 
        public GameObject getBullet()
    {
        foreach (GameObject obj in pooledGameObjects)
        {
            if (!obj.activeInHierarchy)
            {
                // Reused shells appear where Shott now is, as new ones do.
                obj.transform.position = Shott.transform.position;
                obj.transform.rotation = Shott.transform.rotation;
                obj.SetActive(true);
                return obj;
            }
        }

        originalRotation = Shott.transform.rotation;
        originalPos = Shott.transform.position;

        // Reached only when all pooled shells are active, so the list grows without limit. New
        // shells are named in creation order: Bullet0, Bullet1 and so on.
        GameObject newObj = Instantiate(Bullet, originalPos, originalRotation);
        newObj.gameObject.name = "Bullet" + BulletNum.ToString();
        BulletNum++;
        pooledGameObjects.Add(newObj);
        newObj.SetActive(true);

        return newObj;
    }

    public void releaseBullet(GameObject obj)
    {
        obj.SetActive(false);
    }
}
