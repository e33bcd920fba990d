using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Drives the slider from the DestroyPartner2 HP as a percentage of the HP read at Start.
/// </summary>
public class Partner_VSHP2 : MonoBehaviour {

	//DestroyPartner2コンポーネント
	private DestroyPartner2 hpcomp;

	private int hp;
	private int maxlife;

	//スライダー
	private Slider hpslider;

	//オブジェクトの親
	public GameObject Partner2;

	//HPスライダーの親
	public GameObject PaSlider;

	// Use this for initialization
	void Start () 
	{
		//コンポーネント
		hpcomp = Partner2.GetComponent<DestroyPartner2> ();

		//スライダー
		hpslider = PaSlider.GetComponent<Slider> ();

		//HP設定
		hp = 100;
		hpslider.value = (float)hp;

		//最大HP
		maxlife = hpcomp.objectHP;
	}

	// Update is called once per frame
	void Update () 
	{
		//割合計算
		int kari = hp*hpcomp.objectHP / maxlife;
		//表示
		hpslider.value = (float)kari;
	}
	
}
