/*
 * Shows player one's life on a slider as a percentage of the life PlayerHealth_VS held when this
 * Start ran.
 */
using UnityEngine;
using UnityEngine.UI;

public class Player_VSHP : MonoBehaviour
{
    private PlayerHealth_VS hpcomp;
    public GameObject Player;
    int hp;

    int maxlife;
    public GameObject PSlider;
    Slider hpslider;


    void Start()
    {
        hpcomp = Player.GetComponent<PlayerHealth_VS>();
        hpslider = PSlider.GetComponent<Slider>();
        {
            hp = 100;
            hpslider.value = hp;
            maxlife = hpcomp.life;
        }
    }

    void Update()
    {

        // Multiplying before dividing keeps the integer result useful: life 2 of 3 gives 200 / 3 =
        // 66.
        int HP = hp * hpcomp.life / maxlife;
        hpslider.value = HP;
    }
}
