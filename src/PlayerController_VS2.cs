/*
 * Builds player 2's tank from its chosen or default parts once, then each frame eases the tank
 * toward its horizontal direction of travel. Start loads defaults from Resources, swaps in the
 * Plans_VS parts when a body is picked, and clones the body under Player2_VS. It also clones the
 * turret and a copy of its Muzzle child. The body, turret and muzzle references it stores point at
 * these scene clones, not at the prefabs.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PlayerController_VS2 : MonoBehaviour
{

	public Transform turret2;
	public Transform muzzle;

	//2P用に取り出し
	public GameObject TankBody_VS2;
	public GameObject Turret_VS2;

	public GameObject N_TankBody2;
	public GameObject N_Turret2;
	public GameObject Turret_Body_VS2;
	public GameObject Tank_Body_VS2;

	public GameObject TankBody2;
	public GameObject Turret2;

	public GameObject Player2_VS;

	private int groundLayerMask;

	public GameObject effectPrefab1;

    public float force = 100.0f;                    // 動くための力
	public float maxSpeed = 30.0f;    			// 最高速度
	public float maxAngularVelocity = 360.0f;        // 最高回転速度
	public AudioSource Source;
	public AudioSource Source2;
	public AudioClip Charge;

	Quaternion toRotation;

	public GameObject TurretBody2;
	public GameObject Gun2;

	public Renderer TurretBody_r;
    public Renderer TurretBody_r_o;

	//低画質から2P出す
	public Camera Camera_2P;

    void Start()
	{
		// With Ground on layer 8, this mask is 256; only that one bit is set.
		groundLayerMask = (1 << LayerMask.NameToLayer("Ground"));
		Source=GetComponent<AudioSource>();

		N_TankBody2 = Resources.Load("TankBody_2N") as GameObject;
		N_Turret2 = Resources.Load("Turret_2N") as GameObject;


		// Player 2's parts come from Plans_VS when player 2 has a body picked, else from the
		// defaults.
		if(Plans_VS.getPlayer2_TankBody() != null) {
			TankBody_VS2 = Plans_VS.getPlayer2_TankBody();
			// The turret is taken from Plans_VS whenever the body is, with no separate null test.
			Turret_VS2 = Plans_VS.getPlayer2_Turret();
		}else{
			TankBody_VS2 = N_TankBody2;
			Turret_VS2 = N_Turret2;
		}

        //　車体のパーツ（外装）の設定
        TankBody2 = Instantiate(TankBody_VS2,Player2_VS.transform.position,Player2_VS.transform.rotation);      //どの車体を出すか
		// This looks for a direct child named Tank_Body, and a prefab without one makes gameObject
		// fail here.
		Tank_Body_VS2 = TankBody2.transform.Find("Tank_Body").gameObject; 										//車体の外装をプレイヤーのComponentとして設定
		TankBody2.transform.parent = Player2_VS.transform;




        // 砲台のパーツ（外装）の設定
        GameObject CTurret = Instantiate(Turret_VS2,Player2_VS.transform.position,Player2_VS.transform.rotation);       //どの砲台を出すか
		Turret_Body_VS2 = CTurret.transform.Find("TurretBody").gameObject;										//砲台の外装をプレイヤーのComponentとして設定
		// turret2 points at the turret clone itself, which this code does not parent to
		// Player2_VS.
		turret2 = CTurret.transform;                                                                            //砲台の砲塔トランスフォームを設定

		GameObject CMuzzle = CTurret.transform.Find("Muzzle").gameObject;										    //砲台の砲塔をプレイヤーのComponentとして設定(箱口位置決め用)
		// The copy sits where the original Muzzle is, turned like the turret, and then becomes the
		// turret's child so it follows the turret.
		GameObject c_muzzle = Instantiate(CMuzzle,CMuzzle.transform.position,CTurret.transform.rotation);		    //出した砲台の砲身位置を決める
        c_muzzle.transform.parent = CTurret.transform;
		muzzle = c_muzzle.transform;


	}

	// Update is called once per frame
	void Update()
	{
		UpdateTank();               // 戦車の更新
		UpdateTurret();             // 砲台の更新
	}

	// 戦車の更新
	private void UpdateTank()
	{
        //  進行方向に徐々に回転するよう制限
        Vector3 velo = GetComponent<Rigidbody>().velocity; 
        // Below a squared horizontal speed of 1 the facing is held, and LookRotation is never given
        // a zero vector.
        if (velo.x * velo.x + velo.z * velo.z < 1.0f){
			return;
		}
		Vector3 newDir = new Vector3(velo.x,0,velo.z);
		Quaternion toRotation = Quaternion.LookRotation(newDir);
		// The turn per frame is at most maxAngularVelocity × deltaTime: 360 at 30 fps allows 12
		// degrees.
		transform.rotation = Quaternion.RotateTowards(transform.rotation, toRotation,maxAngularVelocity * Time.deltaTime);
	}
	

	// 砲台の更新
	private void UpdateTurret()
	{
		
	}

	void FixedUpdate()
	{

	}
}
