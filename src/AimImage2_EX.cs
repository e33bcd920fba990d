/*
 * Each frame, casts a ray from the player's muzzle along the turret's forward axis and moves this
 * UI element to the screen point of what it hits on the masked layers. The aim image turns red
 * over objects tagged "Enemy" and green over anything else. Muzzle, turret and hull are re-read
 * from the player's PlayerController_EX every frame, replacing any Inspector values.
 */
using UnityEngine;
using UnityEngine.UI;

public class AimImage2_EX : MonoBehaviour
{
		public Transform turret;
		public Transform Muzzle;
		public Transform TankBody;
		public Transform Player;
		public LayerMask mask;		// Rayにヒットさせたいオブジェクトのレイヤーを指定
		public Image AimImage;					// ターゲットを指定する
		private RectTransform myRectTfm;	// 自分の持ってるRectTransformを格納する用

		// Use this for initialization
		void Start () {
		myRectTfm = GetComponent<RectTransform>();
	}
	
	// Update is called once per frame
		void Update()
		{
		PlayerController_EX playerController = Player.gameObject.GetComponent<PlayerController_EX>();
		Muzzle = playerController.muzzle;
		turret = playerController.Turret_Body.transform;
		TankBody = playerController.Tank_Body.transform;

			Ray ray2 = new Ray(Muzzle.position, turret.forward);
			Debug.DrawLine(Muzzle.position, turret.forward * 100, Color.green);
			RaycastHit hit;
		// The ray reaches 1000 units; on a miss the reticle keeps its last position and colour.
		if (Physics.Raycast(ray2, out hit, 1000,mask)){
				Debug.DrawLine (Muzzle.position, turret.forward * 100, Color.red);
				// Rayがヒットしたオブジェクトをスクリーン座標に変換し画像移動用のRectTransformに代入する
				myRectTfm.position = RectTransformUtility.WorldToScreenPoint(Camera.main, hit.point);
				string hittag = hit.transform.gameObject.tag;
				if (hittag == "Enemy"){
					AimImage.color = new Color (1f, 0f, 0f, 1f);
				}else{
					AimImage.color = new Color (0.2f, 0.8f, 0.2f, 1f);
				}
		} 
	}
}
