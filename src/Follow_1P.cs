/*
 * Places this camera at Player1 plus offset in every LateUpdate. When the touchpad reports Fire
 * after attackInterval has elapsed, it moves the camera for 0.2 seconds to a point just opposite
 * the muzzle from Player1, then restores the starting offset. Half a second after Start,
 * IntervalMethod chooses between the EX and normal controller and shot-shell types, which decide
 * where muzzle and attackInterval come from.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class Follow_1P : MonoBehaviour{
    public GameObject Player1;
    public GameObject PlayerShotShell;
    public Vector3 offset;
    public Vector3 offset_O;
    public GameObject TurnAndLookTouchpad;
    public TouchPad TouchpadScript;

    public float attackInterval;
    private float lastAttackTime = 0.0f;

    public float offset_Size = 0.02f;
    private bool Turret_EX;

    public Transform muzzle;

    // Start is called before the first frame update
    void Start() {
        // Player1 is found by name, replacing any Inspector reference; offset_O saves the
        // Inspector offset so it can be restored after a shot.
        Player1 = GameObject.Find("Player1");
        updatePostion();
        offset_O = offset;
        TurnAndLookTouchpad = GameObject.Find("TurnAndLookTouchpad");
        // Until this runs, attackInterval keeps its Inspector value and the normal
        // PlayerController is assumed.
        Invoke("IntervalMethod", 0.5f);
        Turret_EX = false;
    }

    void EXMessage() {
        Turret_EX = true;
    }

    void LateUpdate(){
        GameObject myTouchpad = TurnAndLookTouchpad;
        TouchPad myTouchpadScript = myTouchpad.GetComponent<TouchPad>();
        bool fire = myTouchpadScript.Fire;

        if (Turret_EX == false){
            PlayerController myPlayerControllerScript = Player1.GetComponent<PlayerController>();
            muzzle = myPlayerControllerScript.muzzle;
        } 
        else{
            PlayerController_EX myEXPlayerControllerScript = Player1.GetComponent<PlayerController_EX>();
            muzzle = myEXPlayerControllerScript.muzzle;
        }

        if (fire == true && Time.time > lastAttackTime + attackInterval){//撃った瞬間だけ弾の位置の後方にカメラを設置
            // Example: a muzzle 5 units ahead on x with offset_Size 0.02 gives an offset of (-0.1,
            // 0, 0), placing the camera 0.1 behind Player1 with y flattened to 0.
            offset = muzzle.position - Player1.transform.position;
            float x_size = offset.x * -offset_Size;
            float z_size = offset.z * -offset_Size;

            offset = new Vector3(x_size, 0.0f, z_size);//弾の初速減衰によるカメラに写るかで弾を可視化

            transform.position = Player1.transform.position + offset;
            Invoke("FireMethod2", 0.2f);
            lastAttackTime = Time.time;
        }
        // This runs after the shot branch too, so the shot offset stays in use every frame until
        // FireMethod2 resets it.
        updatePostion();
    }

    void FireMethod2() {
        offset.z = offset_O.z;        
        offset.x = offset_O.x;
        offset.y = offset_O.y;
        transform.localPosition = Player1.transform.localPosition + offset;
    }

    void IntervalMethod() {
        var myPlayerControllerScript_NormalData = Player1.GetComponent<PlayerController>();

        // A Player1 without PlayerController is taken to be the EX variant.
        if (myPlayerControllerScript_NormalData == null){
            Turret_EX = true;
        }
        this.PlayerShotShell = GameObject.Find("PlayerShotShell");
        if (Turret_EX == false){
            PlayerShotShell myPlayerShotShell = this.PlayerShotShell.GetComponent<PlayerShotShell>();
            this.attackInterval = myPlayerShotShell.attackInterval;
        }
        else{
            PlayerShotShell_EX myEX = this.PlayerShotShell.GetComponent<PlayerShotShell_EX>();
            this.attackInterval = myEX.attackInterval;
        }
    }
    void updatePostion() {
        transform.localPosition = Player1.transform.localPosition + offset;
    }
}
