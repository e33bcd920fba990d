/*
 * Drives the player tank from two touchpads. Update turns the hull toward its horizontal velocity
 * and handles turret aim and firing from the look pad. FixedUpdate applies clamped move-pad input
 * as force capped at maxSpeed, unless PlayerHealth.Damage is set, and starts vibration coroutines
 * by input direction. Each of the five coroutines has its own isRunning flag, which limits it to
 * one pulse per window.
 */
using UnityEngine;
using System.Collections;


public class PlayerController_D : MonoBehaviour
{
	public Transform turret;
	public Transform muzzle;
	public GameObject bulletPrefab;
	public float force = 100f;
	public float maxSpeed = 30f;
	public float maxAngularVelocity = 360f;
	public float attackInterval = 0.8f;
	private int groundLayerMask;
	private float lastAttackTime;
	public GameObject Player;		// プレイヤー
	public GameObject effectPrefab1;
	public AudioClip cannon1; 
	public AudioSource Source;
	public AudioSource Source2; 
	public AudioClip Charge;
	private bool isCharging;
	private Quaternion toRotation;
	public GameObject TurretBody2;
	public GameObject Gun2;
	public Renderer TurretBody_r;
	public Renderer TurretBody_r_o;
	public GameObject TurnAndLookTouchpad;
	public GameObject MoveTouchpad;
	public bool isRunning;
	public bool isRunning2;
	public bool isRunning3;
	public bool isRunning4;
	public bool isRunning5;

	
	//	（もとのStart()メソッド）スクリプトの有効化時に最初に一度呼ばれる
	void Start () {
		groundLayerMask = 1 << LayerMask.NameToLayer("Ground");	//	Groundレイヤーが有効

		Source = GetComponent<AudioSource>();
		isRunning = false;
		isRunning2 = false;
		isRunning3 = false;
		isRunning4 = false;
		isRunning5 = false;
		// toRotation holds the turret pose restored when the look pad is released.
		toRotation = turret.rotation;
	}
	
	
	//	スクリプトの有効時に毎フレーム呼ばれるメソッド		
	void Update () {
		UpdateTank ();
		UpdateTurret ();
	}
	
	// 速度から向きを修正する
	void UpdateTank() {
		Vector3 velocity = GetComponent<Rigidbody> ().velocity; //Rigidbodyのvelocity
		// Below a horizontal speed of 1 the hull keeps its heading, so it doesn't spin on jitter.
		if (velocity.x * velocity.x + velocity.z * velocity.z < 1) {
			return ;
		}
		
		
		//	velocityからVector3 heading （Y座標0）を作成
		Vector3 heading = new Vector3 (velocity.x, 0, velocity.z);
		// This local toRotation shadows the field, so turning the hull leaves the turret's saved
		// pose alone.
		Quaternion toRotation = Quaternion.LookRotation (heading); //	LookRotation:指定方向への回転
		//	現在の回転から指定された回転（第二引数）に向けて回転させる
		transform.rotation = Quaternion.RotateTowards (transform.rotation, toRotation, maxAngularVelocity * Time.deltaTime);
	}
	
		
	//	TurretをY軸周りに回転させる
	void UpdateTurret() {
		GameObject go = TurnAndLookTouchpad; //操作用Touchpad
		RectTransform trans = go.GetComponent<RectTransform>(); // ドラッグする位置情報
		UnityStandardAssets.CrossPlatformInput.TouchPad tc = go.GetComponent<UnityStandardAssets.CrossPlatformInput.TouchPad>(); // タッチパッドのコンポーネント
		
		bool fire = tc.Fire; // 操作用ボタン
		float X = UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetAxis ("Mouse X"); // X座標の値を格納
		float Y = UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetAxis ("Mouse Y"); // Y座標の値を格納
		
		Vector3 dir = new Vector3 (X, Y, 0); // 2Dの場合
		// dir2 maps the pad's vertical axis onto world Z, so the turret faces the drag direction
		// on the ground plane.
		Vector3 dir2 = new Vector3 (X, 0, Y); // 3Dの場合
		
		Vector3 pos = trans.localPosition; // ドラッグボタンの位置情報を取得
		float px = pos.x;
		float py = pos.y;
		
		// Dead zone: with X=15 and Y=10 (sum 25) the turret turns, while X=8 and Y=8 (sum 16) are
		// ignored. Each axis must stay under 160.
		if (Mathf.Abs (X) < 160 && Mathf.Abs (Y) < 160 && Mathf.Abs (X) + Mathf.Abs (Y) > 20 && tc.m_Dragging) {
			
			// The rotation is saved before this frame's turn, so on release the turret returns to
			// the pose of the previous drag frame.
			toRotation = turret.rotation;
			// The charge sound starts once per drag, not again each frame.
			if (!isCharging) Source2.PlayOneShot (Charge);
			isCharging = true;
			Quaternion Dir = Quaternion.LookRotation (dir2); // ドラッグ方向の向き（回転）をセット
			
			// With maxAngularVelocity 360 and a frame of 0.016 s, t is about 5.8, which Slerp
			// clamps to 1, so the turret faces the drag direction at once.
			turret.rotation = Quaternion.Slerp (turret.rotation, Dir, maxAngularVelocity * Time.deltaTime); // 現在の回転から指定された回転（第二引数）に向かって回転させる
		}
		if (!tc.m_Dragging) {
			turret.rotation = toRotation;
			isCharging = false;
		}
		
		// 操作用ボタンが押され、自身の時系列 > 最後の更新時刻 + 更新間隔 であるならば
		if (fire && Time.time > lastAttackTime + attackInterval) {
			//　Instantiate:他オブジェクトを複製。複製する対象を「Prefab（プレハブ）」という。
			Instantiate (bulletPrefab, muzzle.position, muzzle.rotation);
			// With attackInterval 0.8, a shot at 2.0 s blocks the next one until after 2.8 s.
			lastAttackTime = Time.time; // 更新時刻を更新
			Source.PlayOneShot (cannon1);
		}
	}
		
		
// 物理演算の更新ごとに呼ばれるメソッド
	void FixedUpdate() {
		PlayerHealth playerHealth = Player.GetComponent<PlayerHealth>();
		if (playerHealth.Damage==false) { // プレイヤーがダメージ中でなければ
			float x = UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetAxisRaw("Horizontal"); 	//	CrossPlatformInputManager:プラットフォームに依存せずにInput.GetAxis()を使えるようにするクラス。
			float z = UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetAxisRaw("Vertical");		//	GetAxisRaw:スムージングなしで軸を取得する。
			UnityStandardAssets.CrossPlatformInput.TouchPad tc = MoveTouchpad.GetComponent<UnityStandardAssets.CrossPlatformInput.TouchPad>(); // タッチパッドのコンポーネント
			// Clamps the pad values: x above 10 zeroes both axes, x in (4,10] becomes 4, x below
			// -4 becomes -4, and z above 4 becomes 4. For example, x=7 and z=6 become 4 and 4.
			if (tc.m_Dragging) {
				if (x>10) {
					x = 0;
					z = 0;
				}
				if (x>4 && x<=10) {
					x = 4;
				}
				if (x<-4) {
					x = -4;
				}
				if (z>4) {
					z = 4;
				}


		
		Vector3 direction = new Vector3 (x, 0, z); //directionをインスタンス化
		// When x²+z² is at most 4.2, each direction past 0.2 starts its own coroutine, so x=1, z=1
		// starts the first and third. Above 4.2 (for example 4,4 gives 32) only MoveCoroutine5
		// starts.
		if (x>0.2 && (x*x+z*z)<=4.2) {
			IEnumerator Move = MoveCoroutine();
			StartCoroutine (Move);
		}
		if (x<-0.2 && (x*x+z*z)<=4.2) {
			IEnumerator Move2 = MoveCoroutine2();
			StartCoroutine (Move2);
		}
		if (z>0.2 && (x*x+z*z)<=4.2) {
			IEnumerator Move3 = MoveCoroutine3();
			StartCoroutine (Move3);
		}
		if (z<-0.2 && (x*x+z*z)<=4.2) {
			IEnumerator Move4 = MoveCoroutine4();
			StartCoroutine (Move4);
		}
		if ((x*x+z*z)>4.2) {
			IEnumerator Move5 = MoveCoroutine5();
			StartCoroutine (Move5);
		}
		// The force grows with the input, so x=4 pushes four times as hard as x=1; the clamp also
		// limits vertical speed.
		GetComponent<Rigidbody> ().AddForce (direction * force);	//	Rigidbodyに方向 * forceの力を加える
		GetComponent<Rigidbody> ().velocity = Vector3.ClampMagnitude (GetComponent<Rigidbody> ().velocity, maxSpeed); 		//	速度をmaxSpeedに制限
			} else {
				// While the move pad isn't dragged, no force is applied, so axis input alone
				// doesn't move the tank.
				Vector3 direction = new Vector3 (0,0,0);	// TankのInstance化
				GetComponent<Rigidbody> ().AddForce (direction * force);	//	Rigidbodyに方向 * forceの力を加える
				GetComponent<Rigidbody> ().velocity = Vector3.ClampMagnitude (GetComponent<Rigidbody> ().velocity, maxSpeed); //	速度をmaxSpeedに制限
			}


		}
	}

	
	/// <summary>
	/// The flag drops starts while a pulse is pending, so a start every physics step gives one
	/// Vibrate(30) call about every 1.1 s.
	/// </summary>
	IEnumerator MoveCoroutine()
	{
		if (isRunning)
		{
			yield break;
		}
		isRunning = true;
		
		//0.1秒間待つ
		yield return new WaitForSeconds(0.1f);
		//バイブさせる
		Vibration.Vibrate(30);
		//1秒間待つ
		yield return new WaitForSeconds(1f);
		isRunning = false;
	}

	IEnumerator MoveCoroutine2()
	{
		if (isRunning2)
		{
			yield break;
		}
		isRunning2 = true;
		
		//0.1秒間待つ
		yield return new WaitForSeconds(0.1f);
		//バイブさせる
		Vibration.Vibrate(30);
		//1秒間待つ
		yield return new WaitForSeconds(1f);
		isRunning2 = false;
	}

	IEnumerator MoveCoroutine3()
	{
		if (isRunning3)
		{
			yield break;
		}
		isRunning3 = true;
		
		//0.1秒間待つ
		yield return new WaitForSeconds(0.1f);
		//バイブさせる
		Vibration.Vibrate(30);
		//1秒間待つ
		yield return new WaitForSeconds(1f);
		isRunning3 = false;
	}

	IEnumerator MoveCoroutine4()
	{
		if (isRunning4)
		{
			yield break;
		}
		isRunning4 = true;		
		//0.1秒間待つ
		yield return new WaitForSeconds(0.1f);
		//バイブさせる
		Vibration.Vibrate(30);
		//1秒間待つ
		yield return new WaitForSeconds(1f);
		isRunning4 = false;
	}

	/// <summary>
	/// Its 0.5 s tail lets strong input pulse about every 0.6 s.
	/// </summary>
	IEnumerator MoveCoroutine5()
	{
		if (isRunning5)
		{
			yield break;
		}
		isRunning5 = true;		
		//0.1秒間待つ
		yield return new WaitForSeconds(0.1f);
		//バイブさせる
		Vibration.Vibrate(30);
		//0.5秒間待つ
		yield return new WaitForSeconds(0.5f);
		isRunning5 = false;
	}
}
