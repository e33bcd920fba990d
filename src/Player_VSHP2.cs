/*
 * Shows player two's life on a slider as a percentage of the life PlayerHealth_VS2 held when this
 * Start ran.
 */
using UnityEngine;
using UnityEngine.UI;


public class Player_VSHP2 : MonoBehaviour
{
    private PlayerHealth_VS2 hpcomp;
    public GameObject Player2;

    int hp;
    int maxlife;
    public GameObject BSlider;
    Slider hpslider;


    void Start()
    {
        hpcomp = Player2.GetComponent<PlayerHealth_VS2>();
        hpslider = BSlider.GetComponent<Slider>();
        {
            hp = 100;
            hpslider.value = hp;
            maxlife = hpcomp.life;
        }
    }

    void Update()
    {

        // Multiplying before dividing keeps the integer result useful: life 1 of 4 gives 100 / 4 =
        // 25.
        int HP = hp * hpcomp.life / maxlife;
        hpslider.value = HP;
    }
}
