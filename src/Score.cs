/*
 * Shows the stage result. At start it hides the score labels and loads the stage's high score and
 * the shared cleared-stage number from PlayerPrefs. On BOSSDeadMessage it computes the score from
 * player life, whole seconds on the Timer and bonuses, then shows it. On stages 10, 15, 20, 25 and
 * 30 it announces a shell unlock while the saved number is below that stage, and finally it saves.
 * PartnerDeadMessage removes the 1.2 factor.
 */
using UnityEngine;
using UnityEngine.UI;

public class Score : MonoBehaviour
{
	public Text scoreText,PartnerBonusText,highScoreText,ShellText;
	int score;
	public GameObject ScoreLabel;
	int highScore;
	public GameObject HighScoreLabel;
	public GameObject Player;
	public GameObject Partner;
	public GameObject Timer;
	public bool Partner_alive;
	public GameObject PartnerDeadLabel;
	public AudioSource Source_P;
	public AudioClip DeadPartner;

	public string StageName;
	public int StageNo;
	public int CLEARNo;
	string highScoreKey;
	string CLEARNoKey;
	public int StagePoint;

	// Use this for initialization
	void Start () {
		ScoreLabel.SetActive (false);
		HighScoreLabel.SetActive (false);
		// Each stage has its own high-score key, so StageNo 10 gives "highScore10". The cleared
		// number uses one key shared by all stages.
		highScoreKey = "highScore" + StageNo;
		CLEARNoKey = "CLEARNo";
		Partner_alive = true;
		PartnerDeadLabel.SetActive(false);
		Source_P = GetComponent<AudioSource>();
		Initialize ();
	}

	void Initialize(){
		score = 0;
		highScore = PlayerPrefs.GetInt (highScoreKey, 0);
		CLEARNo = PlayerPrefs.GetInt (CLEARNoKey, 0);
	}

	void PartnerDeadMessage(){
		Source_P.PlayOneShot(DeadPartner);
		Partner_alive = false;
		PartnerDeadLabel.SetActive(true);
		Destroy(PartnerDeadLabel,2f);//2秒後に消える
	}

	void BOSSDeadMessage(int Comboscore){
		ScoreLabel.SetActive (true);
		HighScoreLabel.SetActive (true);
		PlayerHealth playerHealth = Player.GetComponent<PlayerHealth> ();
		int hp = playerHealth.life;
		Timer timerl = Timer.GetComponent<Timer> ();
		int timeL = (int)timerl.totalTime;
		if (Partner_alive == true) {
			// Example: hp 10, timeL 50, StagePoint 1000 and Comboscore 200 give 12 * 50 + 1200 =
			// 1800 with the partner alive and 1700 without. The 1.2 product is truncated, so hp 4
			// counts as 4.
			score = (int)(hp * 1.2) * timeL + StagePoint + Comboscore;
		}else {
			score = hp * timeL + StagePoint + Comboscore;
		}

		if (Partner_alive == true) {
			scoreText.text = score.ToString ();
			PartnerBonusText.text = "Partner Survival Bonus!(x 1.2)  ";
		} else {
			scoreText.text = score.ToString ();
		}
		if (score > highScore) {
			highScore = score;
		}

		if (StageNo == 10)
		{
			highScoreText.text = highScore.ToString ();
			// CLEARNo was read at Start, before this clear is saved, so the unlock text shows only
			// when the recorded stage is below 10.
			if (CLEARNo <= 9) {
				ShellText.text = "I_Shell increases!";
			}
		} else if (StageNo == 15) {
			highScoreText.text = highScore.ToString ();
			if (CLEARNo <= 14) ShellText.text = "B_Shell increases!";
		} else if (StageNo == 20) {
			highScoreText.text = highScore.ToString ();
			if (CLEARNo <= 19) ShellText.text = "M_Shell increases!";

		} else if (StageNo == 25) {
			highScoreText.text = highScore.ToString ();
			if (CLEARNo <= 24) ShellText.text = "C_Shell increases!";
		} else if (StageNo == 30) {
			highScoreText.text = highScore.ToString ();
			if (CLEARNo <= 29) ShellText.text = "T_Shell increases!";	
		} else {
			highScoreText.text = highScore.ToString ();
		}
	Save ();
	}

	public void Save(){
		PlayerPrefs.SetInt (highScoreKey, highScore);
		// The stored number only goes up, so clearing stage 5 after stage 12 leaves 12.
		if (PlayerPrefs.GetInt (CLEARNoKey, CLEARNo) < StageNo) { 
			PlayerPrefs.SetInt (CLEARNoKey, StageNo);
		}
		PlayerPrefs.Save ();
	}

}
