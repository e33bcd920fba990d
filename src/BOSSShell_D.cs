/*
 * Fires a shell every timeOut seconds. It instantiates enemyShellPrefab here, pushes it along this
 * object's backward axis by shotSpeed, plays the clip and destroys the shell after ShellDestroy
 * seconds.
 */
using UnityEngine;

public class BOSSShell_D : MonoBehaviour
{
		
		public GameObject enemyShellPrefab;
		public float shotSpeed;
		public float ShellDestroy;
		public float timeOut;	// インターバル
		private float timeElapsed;	// 経過時間
		private AudioSource Source;
		public AudioClip cannon2;
 
		// Use this for initialization
		void Start () {
		Source = GetComponent<AudioSource>();
		}
		/// <summary>
		/// Reached by a message call; each call cuts the interval by 0.7 s, so an interval of 2
		/// becomes 1.3.
		/// </summary>
		void  HalfDeadMessage () {
		timeOut = timeOut - 0.7f;
	}
		// Update is called once per frame
		void Update () {
		timeElapsed += Time.deltaTime;	// 経過時間に1フレームの単位時間を足しこむ
		
		if (timeElapsed >= timeOut)						// 経過時間がインターバル時間を超える時ごとに出力
		{
			GameObject ShellItem = Instantiate(enemyShellPrefab, transform.position, Quaternion.identity) as GameObject;	// 生成
			Rigidbody rigidbody = ShellItem.GetComponent<Rigidbody>();						// Rigidbody取得
			rigidbody.AddForce (-transform.forward * shotSpeed);						// 推進方向に力を加える
			Source.PlayOneShot (cannon2);
			timeElapsed = 0;						// 経過時間をリセット
			Destroy(ShellItem,ShellDestroy);
		}
	}
}
