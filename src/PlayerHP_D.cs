/*
 * Shows PlayerHealth.life of "Player_D" on the "PSlider" slider, scaled to 0–100 against life at
 * Start: life 3 of 5 gives 100*3/5 = 60.
 */
using UnityEngine;
using UnityEngine.UI;
 
public class PlayerHP_D : MonoBehaviour {
 
	GameObject player;
	PlayerHealth hpcomp;
	int hp;
	int maxlife;
	Slider hpslider;
 
	// Use this for initialization
	void Start () {
		player = GameObject.Find("Player_D");
		hpcomp = player.GetComponent<PlayerHealth>();
		hpslider = GameObject.Find("PSlider").GetComponent<Slider>();
		hp = 100;
		hpslider.value = hp;
		maxlife = hpcomp.life;
	}

 
	// Update is called once per frame
	void Update () {
		int hpp = hp * hpcomp.life / maxlife;
		hpslider.value = hpp;
	}
}
