/*
 * Fires partner 1's shell on a repeating timer and removes the shooter when it touches anything.
 * Start picks the shell prefab from Plans_VS and scales timeOut by shell type and level. Update
 * then adds frame time and fires each time the total reaches timeOut.
 */
using UnityEngine;

public class PartnerShotShell_VS : MonoBehaviour {

	public GameObject ShellPrefab;
	public float shotSpeed;
	public Transform muzzle;
	public float timeOut;
	private float timeElapsed;
	AudioSource Source;
	public AudioClip cannon2;

	public GameObject N_Shell1;
	public GameObject D_Shell1;
	public GameObject I_Shell1;

	void Start()
	{
		Source = GetComponent<AudioSource>();

		// When Plans_VS gives no shell, the Inspector prefab and the unscaled timeOut are kept.
		if(Plans_VS.getPartner1_Shell() != null) {
			ShellPrefab = Plans_VS.getPartner1_Shell();

			//守備力が高いものは弾詰まるまでの時間が長くなる
			if(ShellPrefab == D_Shell1){
				timeOut = timeOut * 1.5f;
			}

			//弾速が高いものは弾詰まるまでの時間が長くなる
			if(ShellPrefab == I_Shell1){
				timeOut = timeOut * 1.2f;
			}
			
			//強化済みの場合は
			if(Title.getPlayer1_Level() == 2){
				//弾詰まる時間が短くなる
				timeOut = timeOut*0.8f;
				
				if(ShellPrefab == D_Shell1){
					timeOut = timeOut * 1.2f;
				}

				if(ShellPrefab == I_Shell1){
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
			// The force points along -forward, the object's back. Resetting to 0 drops any time
			// past timeOut.
			shellRigidbody.AddForce(-transform.forward * shotSpeed);
            
			Source.PlayOneShot(cannon2);
			timeElapsed = 0;
            Destroy(shell, 1.5f);
        }
	}

    void OnCollisionEnter(Collision collision)
    {
        Destroy(this.gameObject);
    }
}
