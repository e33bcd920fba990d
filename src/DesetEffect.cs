/*
 * Counts trigger entries down from objectHP. At zero it plays the clip and spawns a 3-second
 * effect. It also turns off its BoxCollider so no later triggers register, and destroys itself
 * after 3 seconds.
 */
using UnityEngine;
 
public class DesetEffect : MonoBehaviour {
 
	public GameObject effectPrefab;
    public AudioClip kaze; 
    public AudioSource Source;
    public int objectHP; // HP
 
    // Use this for initialization
    void Start () {
    	Source = GetComponent<AudioSource>();
    }
	void OnTriggerEnter(Collider other) {
			objectHP--; // HPをへらす
 
			if (objectHP <= 0) { // HPが 0 になったら破壊
			Source.PlayOneShot (kaze);
				 GameObject kemuri = Instantiate(effectPrefab, transform.position, Quaternion.identity) as GameObject; // エフェクト
				Destroy(kemuri, 3);
				GetComponent<BoxCollider>().enabled = false;
				Destroy(gameObject, 3); // 自身を破壊
			}
		}
 
 
}
