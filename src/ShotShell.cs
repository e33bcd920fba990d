using UnityEngine;

public class ShotShell : MonoBehaviour {

	public GameObject shellPrefab;
	public float shotSpeed;
	public AudioClip shotSound; 
	
	// Update is called once per frame
	void Update () {
		// 将Space作为扳机键
		if (Input.GetKeyDown(KeyCode.Space))
		{
			// 生成子弹
			GameObject shell = Instantiate(shellPrefab,this.transform.position, Quaternion.identity) as GameObject;
			
			// 获取刚体（Rigidbody）
			Rigidbody rb = shell.GetComponent<Rigidbody>();
			
			// 用刚体发射子弹（通过力的方式射出）
			rb.AddForce(transform.forward * shotSpeed);
			
			// 摧毁小球对象
			Destroy(shell, 3.0f);

			//　音声
			AudioSource.PlayClipAtPoint(shotSound,transform.position);
		}
	}
}
