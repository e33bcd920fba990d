using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Builds the tank from the fixed 1NP body and turret prefabs and turns it toward its horizontal
/// travel.
/// </summary>
public class PlayerController_NP : MonoBehaviour
{
	public GameObject Turret_Body_NP;
	public GameObject Tank_Body_NP;
	public Transform turret;
	public Transform muzzle;
	private int groundLayerMask;

	public GameObject Player1_NP; //No nameセットのままのオブジェクト（装着パーツ以外全て）

	public GameObject effectPrefab1;

    public float force = 100.0f;                    // 動くための力
	public float maxSpeed = 30.0f;    			// 最高速度
	public float maxAngularVelocity = 360.0f;        // 最高回転速度

	Quaternion toRotation;

	public GameObject TurretBody2;
	public GameObject Gun2;

	public Renderer TurretBody_r;
    public Renderer TurretBody_r_o;

    public GameObject TankBody_NP;
	public GameObject Turret_NP;

	public GameObject TankBody;
	public GameObject Turret;

    void Start()
	{
		// This is a bit mask for the Ground layer, not a layer index.
		groundLayerMask = (1 << LayerMask.NameToLayer("Ground"));
		

		TankBody_NP = Resources.Load("TankBody_1NP") as GameObject;
		Turret_NP = Resources.Load("Turret_1NP") as GameObject;


		//装着した車体の外装
		GameObject CTankBody = Instantiate(TankBody_NP,Player1_NP.transform.position,Player1_NP.transform.rotation);
		// The health script reads Tank_Body_NP and Turret_Body_NP in its own Start to flash them
		// red, so they must be set here.
		Tank_Body_NP = CTankBody.transform.Find("TankBody").gameObject; 
		CTankBody.transform.parent = Player1_NP.transform;

		//装置した砲台の外装
		GameObject CTurret = Instantiate(Turret_NP,Player1_NP.transform.position,Player1_NP.transform.rotation);
		Turret_Body_NP = CTurret.transform.Find("TurretBody").gameObject; 
		GameObject CMuzzle = CTurret.transform.Find("Muzzle").gameObject;
		// The child muzzle is cloned and re-parented so that muzzle always points at a transform
		// under the spawned turret.
		GameObject c_muzzle = Instantiate(CMuzzle,CMuzzle.transform.position,CTurret.transform.rotation);
        c_muzzle.transform.parent = CTurret.transform;
		muzzle = c_muzzle.transform;
		turret = CTurret.transform;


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
        // Below a horizontal speed of 1, in squared units, the turn is skipped, so the tank keeps
        // its facing when nearly still or falling, and LookRotation never gets a zero vector.
        if (velo.x * velo.x + velo.z * velo.z < 1.0f){
			return;
		}
		// Vertical speed is dropped so the tank only yaws and never pitches.
		Vector3 newDir = new Vector3(velo.x,0,velo.z);
		Quaternion toRotation = Quaternion.LookRotation(newDir);
		// The turn is capped at maxAngularVelocity degrees per second. At 360 and 60 fps that is 6
		// degrees per frame.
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
