/*
 * Shows the DestroyEnemy HP of "BOSS_D" on the "BSlider" slider, scaled to 0–100 against the HP
 * read at Start.
 */
using UnityEngine;
using UnityEngine.UI;
 
public class BOSSHP_D : MonoBehaviour {
 
	GameObject BOSS	;
	DestroyEnemy hpcomp;
	int hp;
	int maxlife;
	Slider hpslider;
 
	// Use this for initialization
	void Start () {
		BOSS = GameObject.Find("BOSS_D");
		hpcomp = BOSS.GetComponent<DestroyEnemy>();
		hpslider = GameObject.Find("BSlider").GetComponent<Slider>();
		hp = 100;
		hpslider.value = hp;
		maxlife = hpcomp.objectHP;
	}
 
 
	// Update is called once per frame
	void Update () {
		// Multiplying before the integer division keeps precision: maxlife 20 and objectHP 5 give
		// 100*5/20 = 25.
		int hpp = hp * hpcomp.objectHP / maxlife;
		hpslider.value = hpp;
	}
}
