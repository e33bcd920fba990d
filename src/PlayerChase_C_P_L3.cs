/*
 * Drives a lock-on charge for the Player1 object. An Enemy-tagged collider entering this trigger
 * starts a timer, and after timeOut seconds in range the charge is armed. While armed, an enemy
 * entering with the touchpad's Fire set launches the player at it, with boosted PlayerController
 * limits, the lance and shield shown, and the player retagged Shell. An enemy leaving resets the
 * timer and, if the charge is armed, starts a coroutine that restores the saved limits and tag 4.5
 * seconds later.
 */
using UnityEngine;
using System.Collections;
using UnityStandardAssets.CrossPlatformInput;


public class PlayerChase_C_P_L3 : MonoBehaviour
{
    public GameObject Player;
    public GameObject target;

    public float force;


    public float Speed;
    public float Accel;
    private float Speed_O;
    private float Accel_O;
    private float Angular_O;
    public int ChargeSpeed = 20000;


    public bool Charge;
    private bool Lock_On;
    public bool Fire;
    private Transform muzzle;

    public float timeOut;
    private float timeElapsed;

    public GameObject effectPrefab;
    public GameObject effectPrefab_o;
    public GameObject Lance;
    public GameObject Shield ;


    
    public GameObject TouchPadObject;
    public TouchPad TouchpadScript;
    
    private void Start()
    {
        Player = GameObject.Find("Player1");
        Lock_On = false;
        // The charge starts unarmed, and the lance and shield stay hidden until a launch.
        Charge = false;
        Lance.SetActive(false);
        Shield.SetActive(false);
        PlayerController PlayerControllerScript = Player.GetComponent<PlayerController>();
        // The player's original limits are saved here so that ChargeOff can put them back.
        Speed_O = PlayerControllerScript.maxSpeed;
        Accel_O = PlayerControllerScript.force;
        Angular_O = PlayerControllerScript.maxAngularVelocity;

        TouchPadObject = GameObject.Find("TurnAndLookTouchpad");
        TouchpadScript = TouchPadObject.GetComponent<TouchPad>();

    }

    private void OnTriggerEnter(Collider other)
    {
        if (Charge)
        {
            if (TouchpadScript.Fire && other.CompareTag("Enemy"))
            {
                Player.gameObject.tag = "Shell";
                PlayerController PlayerControllerScript = Player.GetComponent<PlayerController>();
                PlayerControllerScript.maxSpeed = 130f;
                PlayerControllerScript.force = 800f;
                PlayerControllerScript.maxAngularVelocity = 20f;

                GameObject effect = Instantiate(effectPrefab, Player.transform.position, Quaternion.identity);
                Destroy(effect, 1f);

                target = other.gameObject;

                muzzle = PlayerControllerScript.muzzle;
                Rigidbody playerRigidbody = Player.GetComponent<Rigidbody>();

                // The root is turned toward the enemy before the force is applied along this
                // object's forward axis.
                transform.root.LookAt(target.transform.position);
                playerRigidbody.AddForce(transform.forward * ChargeSpeed);

                Lance.SetActive(true);
                Shield.SetActive(true);
            }
        }
        else
        {
            if (other.CompareTag("Enemy"))
            {
                Lock_On = true;
            }
        }
    }

    /// <summary>
    /// timeElapsed counts while locked on and restarts when the enemy leaves, so each lock-on
    /// counts down in full.
    /// </summary>
    private void Update()
    {
        if (Lock_On)
        {
            if (!Charge)
            {
                timeElapsed += Time.deltaTime;
                // Example with timeOut 3: from 2.5 to 3 seconds, a half-second warning effect
                // spawns every frame, and at 3 the charge is armed.
                if (timeElapsed >= timeOut)
                {
                    Charge = true;
                }
                else if (timeElapsed >= timeOut - 0.5f)
                {
                    GameObject effect = Instantiate(effectPrefab_o, Player.transform.position, Quaternion.identity);
                    Destroy(effect, 0.5f);
                }
            }
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Enemy"))
        {
            Lock_On = false;
            timeElapsed = 0;
            if (Charge)
            {
                // Each Enemy-tagged exit while armed starts its own ChargeOff.
                IEnumerator coroutine = ChargeOff();
                StartCoroutine(coroutine);
            }
        }
    }

    IEnumerator ChargeOff()
    {
        // Charge stays true during the wait, so an enemy entering with Fire in that time can still
        // launch the player.
        yield return new WaitForSeconds(4.5f);
        Player.gameObject.tag =  "Player";
         PlayerController PlayerControllerScript = Player.GetComponent<PlayerController>();
        PlayerControllerScript.maxSpeed = Speed_O;
        PlayerControllerScript.force = Accel_O;
        PlayerControllerScript.maxAngularVelocity = Angular_O;
        Charge =false;
        Lance.SetActive(false);
        Shield.SetActive(false);
       
    }

    private void OnCollisionEnter(Collision collision)
    {

       
        if (Charge)
        {
          
            if (collision.rigidbody != null)
            {
                // While armed, enemies and Object-tagged bodies that are hit get pushed along this
                // object's forward axis by force, with a hit effect spawned at the player.
                if (collision.gameObject.tag == "Enemy" || collision.gameObject.tag == "Object")
                {
             
                    collision.rigidbody.AddForce(transform.forward * force);

                    GameObject effect = Instantiate(effectPrefab, Player.transform.position, Quaternion.identity);
                  
                }
            }
        }
    }

}
