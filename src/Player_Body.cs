/*
 * Shows a tank built from prefabs as children of this object. Start spawns the default N body and
 * turret, and BodyMessage and TurretMessage, invoked by name, deactivate the current piece and
 * spawn the given prefab in its place.
 */
using UnityEngine;

public class Player_Body : MonoBehaviour
{
    public GameObject N_TankBody;
    public GameObject N_Turret;
    public GameObject Player1_TankBody;
    public GameObject Player1_Turret;
    public GameObject TankBody;
    public GameObject Turret;
    public GameObject TankBody1;
    public GameObject Turret1;
    public GameObject Turret_Body;
    public GameObject Tank_Body;

    // Use this for initialization
    void Start()
    {
        N_TankBody = Resources.Load("TankBody_1N") as GameObject;
        N_Turret = Resources.Load("Turret_1N") as GameObject;
        TankBody = N_TankBody;
        Turret = N_Turret;
        TankBody1 = Instantiate(TankBody, transform.position, transform.rotation);
        TankBody1.transform.parent = transform;
        Turret1 = Instantiate(Turret, transform.position, transform.rotation);
        Turret1.transform.parent = transform;
        // Turret prefabs must carry Follow_1P. It is switched off on every spawned turret, both
        // here and in TurretMessage.
        Follow_1P script = Turret1.GetComponent<Follow_1P>();
        script.enabled = false; 
    }

    void BodyMessage(GameObject Player1_TankBody)
    {
        // The old piece is deactivated rather than destroyed, so it stays in the hierarchy.
        TankBody1.SetActive(false);
        TankBody1 = Instantiate(Player1_TankBody, transform.position, transform.rotation);
        TankBody1.transform.parent = transform;
    }

    void TurretMessage(GameObject Player1_Turret)
    {
        Turret1.SetActive(false);
        Turret1 = Instantiate(Player1_Turret, transform.position, transform.rotation);
        Turret1.transform.parent = transform;
        Follow_1P script = Turret1.GetComponent<Follow_1P>();
        script.enabled = false;
    }
}
