/*
 * A boss cannon that waits Shotttime seconds, then fires enemyShellPrefab every timeOut seconds.
 * Each shell starts at this object's position with the muzzle's rotation and gets a push of
 * shotSpeed along this object's forward axis. After HalfDeadMessage sets Two_Shott, each volley
 * adds a second shell from Shott_Position2.
 */
using UnityEngine;

public class BOSS_ShottShell_T : MonoBehaviour
{
    public GameObject enemyShellPrefab;
    public float shotSpeed;
    public Transform Shott_Position2;
	public float timeOut;
	private float timeOut_O;
    private float timeElapsed;
    public Transform muzzle;
    public AudioSource Source;
    public AudioClip cannon1;
	public float Shotttime;
	private float timeElapsed2;
    bool Two_Shott;

    // Use this for initialization
    void Start()
    {
		timeOut = timeOut * 100f;//一時的にかけて置く
        Source = GetComponent<AudioSource>();
        Two_Shott = false;
    }

    void HalfDeadMessage()
    {
        Two_Shott = true;
    }


    // Update is called once per frame
    void Update()
    {
        timeElapsed += Time.deltaTime;
		// timeElapsed keeps counting during the Shotttime wait. With Shotttime 3 and timeOut 2,
		// the first volley comes at 3 s and the next at 5 s.
		timeElapsed2 += Time.deltaTime;

		if(timeElapsed2 >= Shotttime)
		{
			timeOut_O = timeOut / 100f;//ここで戻してる
			if (timeElapsed >= timeOut_O)
			{
				GameObject enemyShell = Instantiate(		
					enemyShellPrefab,							
					transform.position,
					muzzle.rotation
				);
				Rigidbody EnemyshellRb = enemyShell.GetComponent<Rigidbody>();		
				EnemyshellRb.AddForce(transform.forward * shotSpeed);
				if (Two_Shott == true)
				{
					GameObject enemyShell2 = Instantiate(       
						enemyShellPrefab,                           
						Shott_Position2.position,   
						muzzle.rotation
					);
					Rigidbody EnemyshellRb2 = enemyShell2.GetComponent<Rigidbody>();       
					EnemyshellRb2.AddForce(transform.forward * shotSpeed);
				}

				Source.PlayOneShot(cannon1);
				timeElapsed = 0f;
			}
		}

    }
}
