using UnityEngine;

public class WinLabel : MonoBehaviour
{
    public GameObject winnerLabel1;
    public GameObject winnerLabel2;
    public GameObject Player1_VS;
    public GameObject Player2_VS;

    public bool Player1_SetActive;
    public bool Player2_SetActive;

    // Start is called before the first frame update
    void Start()
    {
        winnerLabel1.SetActive(false);
        winnerLabel2.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        // The flags are read every frame, after every Start has run, so a death at any time
        // shows its label.
        PlayerHealth_VS player1_VS = Player1_VS.GetComponent<PlayerHealth_VS>();
        Player1_SetActive = player1_VS.Player1_SetActive;

        PlayerHealth_VS2 player2_VS = Player2_VS.GetComponent<PlayerHealth_VS2>();
        Player2_SetActive = player2_VS.Player2_SetActive;

        // A label turns on once its flag is false and is never turned off here.
        if(Player1_SetActive == false)
        {
            winnerLabel1.SetActive(true);
        }

        if (Player2_SetActive == false)
        {
            winnerLabel2.SetActive(true);
        }
    }
}
