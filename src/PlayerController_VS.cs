/*
 * Builds player 1's tank from its chosen body and turret prefabs once, then each frame turns the
 * tank toward its horizontal velocity. Start takes the parts from Plans_VS when a body is picked
 * and otherwise loads defaults from Resources. It clones both, parents the body under Player1_VS
 * and records the TankBody and TurretBody children. PlayerHealth_VS reads Tank_Body_VS and
 * Turret_Body_VS from this component to tint them on hits.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PlayerController_VS : MonoBehaviour
{
	public GameObject TankBody_VS;
	public GameObject Turret_VS;
	public GameObject Turret_Body_VS;
	public GameObject Tank_Body_VS;
	public Transform turret;
	public Transform muzzle;

	public GameObject TankBody1;
	public GameObject Turret1;

	public GameObject N_TankBody;
	public GameObject N_Turret;

	public GameObject D_TankBody;
	public GameObject D_Turret;

	public GameObject Player1_TankBody; //No nameセットのままのオブジェクト（装着パーツ以外全て）
	public GameObject Player1_Turret; //No nameセットのままのオブジェクト（装着パーツ以外全て）

	public GameObject TankBody;
	public GameObject Turret;

	public GameObject Player1_VS;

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

	public Camera Camera_2P;

    void Start()
	{
		// This mask has only the Ground layer's bit set: layer 8, for example, gives 1 << 8 = 256.
		groundLayerMask = (1 << LayerMask.NameToLayer("Ground"));
		Source=GetComponent<AudioSource>();

		N_TankBody = Resources.Load("TankBody_1N") as GameObject;
		N_Turret = Resources.Load("Turret_1N") as GameObject;


		// Only the body result is tested; the turret is read from Plans_VS without its own check.
		if(Plans_VS.getPlayer1_TankBody() != null) {
			TankBody_VS = Plans_VS.getPlayer1_TankBody();
			Turret_VS = Plans_VS.getPlayer1_Turret();
		}else{
			TankBody_VS = N_TankBody;
			Turret_VS = N_Turret;
		}

        //　車体のパーツ（外装）の設定
        TankBody = Instantiate(TankBody_VS,Player1_VS.transform.position,Player1_VS.transform.rotation);	//どの車体を出すか
		// Find looks only at direct children named TankBody, so each body prefab needs one.
		Tank_Body_VS = TankBody.transform.Find("TankBody").gameObject; 										//車体の外装をプレイヤーのComponentとして設定
		TankBody.transform.parent = Player1_VS.transform;




        // 砲台のパーツ（外装）の設定
        GameObject CTurret = Instantiate(Turret_VS,Player1_VS.transform.position,Player1_VS.transform.rotation);    //どの砲台を出すか
		Turret_Body_VS = CTurret.transform.Find("TurretBody").gameObject;											//砲台の外装をプレイヤーのComponentとして設定
		turret = CTurret.transform;
		GameObject CMuzzle = CTurret.transform.Find("Muzzle").gameObject;											//砲台の砲塔をプレイヤーのComponentとして設定(箱口位置決め用)
		// The Muzzle clone keeps the original Muzzle's world position but takes the turret's
		// rotation. Parented to the turret, it moves with it, and muzzle then refers to this
		// clone.
		GameObject c_muzzle = Instantiate(CMuzzle,CMuzzle.transform.position,CTurret.transform.rotation);		//出した砲台の砲身位置を決める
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
        // When the squared horizontal speed is under 1, the turn is skipped, so LookRotation never
        // gets a near-zero vector.
        if (velo.x * velo.x + velo.z * velo.z < 1.0f){
			return;
		}
		Vector3 newDir = new Vector3(velo.x,0,velo.z);
		Quaternion toRotation = Quaternion.LookRotation(newDir);
		// RotateTowards caps the turn at maxAngularVelocity degrees per second: at 360 and 60 fps,
		// that is at most 6 degrees a frame.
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
