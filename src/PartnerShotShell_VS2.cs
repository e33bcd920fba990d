/*
 * Fires partner 2's shell each time the summed frame time reaches timeOut, then clears the total.
 * Start takes the prefab from Plans_VS and stretches or shortens timeOut by shell type and level,
 * and any collision destroys the shooter.
 */
using UnityEngine;

public class PartnerShotShell_VS2 : MonoBehaviour {

	public GameObject ShellPrefab;
	public float shotSpeed;
	public Transform muzzle;
	public float timeOut;
	private float timeElapsed;
	AudioSource Source;
	public AudioClip cannon2;

	public GameObject N_Shell2;
	public GameObject D_Shell2;
	public GameObject I_Shell2;

	void Start()
	{
		Source = GetComponent<AudioSource>();

		if(Plans_VS.getPartner2_Shell() != null) {
			ShellPrefab = Plans_VS.getPartner2_Shell();

			//守備力が高いものは弾詰まるまでの時間が長くなる
			if(ShellPrefab == D_Shell2){
				timeOut = timeOut * 1.5f;
			}

			//弾速が高いものは弾詰まるまでの時間が長くなる
			if(ShellPrefab == I_Shell2){
				timeOut = timeOut * 1.2f;
			}
			
			//強化済みの場合は
			if(Title.getPlayer1_Level() == 2){
				//弾詰まる時間が短くなる
				timeOut = timeOut*0.8f;
				
				if(ShellPrefab == D_Shell2){
					timeOut = timeOut * 1.2f;
				}

				if(ShellPrefab == I_Shell2){
					timeOut = timeOut * 1f;
				}
			}
		}
	}

	void Update () {
		timeElapsed += Time.deltaTime;
		if(timeElapsed >= timeOut){
			GameObject shell = Instantiate(ShellPrefab, transform.position, muzzle.rotation);
			Rigidbody shellRigidbody = shell.GetComponent<Rigidbody>();
			shellRigidbody.AddForce(-transform.forward * shotSpeed);
            
			Source.PlayOneShot(cannon2);
			timeElapsed = 0;
            // Each spawned shell is destroyed 1.5 s after firing, whether or not it hits.
            Destroy(shell, 1.5f);
        }
	}

    void OnCollisionEnter(Collision collision)
    {
        Destroy(this.gameObject);
    }
}
