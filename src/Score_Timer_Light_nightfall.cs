/*
 * Shows the stage result, reading the remaining time from a Timer_Light_nightfall component on
 * Timer. Start hides the labels, the partner-dead label and Panel, and loads saved progress.
 * BOSSDeadMessage turns life, time, stage points and combo into a score and updates the high
 * score. At stages 10, 15, 20, 25 and 30 it can play pon and open Panel for a shell unlock, and
 * then it persists everything.
 */
using UnityEngine;
using UnityEngine.UI;

public class Score_Timer_Light_nightfall : MonoBehaviour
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
	public  AudioClip DeadPartner,pon;
	public GameObject	Panel;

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
		// The high score is stored per stage, for example "highScore20". Cleared progress is a
		// single shared "CLEARNo" entry.
		highScoreKey = "highScore" + StageNo;
		CLEARNoKey = "CLEARNo";
		Partner_alive = true;
		PartnerDeadLabel.SetActive(false);
		Source_P = GetComponent<AudioSource>();
		Initialize ();
		Panel.SetActive(false);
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
		Timer_Light_nightfall timerl = Timer.GetComponent<Timer_Light_nightfall> ();
		// The cast drops the fraction, so 59.9 remaining seconds counts as 59.
		int timeL = (int)timerl.totalTime;
		if (Partner_alive == true) {
			// Example: hp 3, timeL 40, StagePoint 200 and Comboscore 50 give (int)3.6 = 3, so 3 *
			// 40 + 250 = 370, the same as without the partner. The bonus only shows once hp
			// reaches 5.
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
			// The unlock check uses the value loaded at Start, so replaying a stage already
			// recorded shows no unlock.
			if (CLEARNo <= 9) {
				//プレイヤーに、「I弾アンロックしたぜ！」って教えたいんだ
				ShellText.text = "I_Shell increases!";
				Source_P.PlayOneShot(pon);
				Panel.SetActive(true);
			}
		} else if (StageNo == 15) {
			highScoreText.text = highScore.ToString ();
			if (CLEARNo <= 14) {
				ShellText.text = "B_Shell increases!";
				Source_P.PlayOneShot(pon);
				Panel.SetActive(true);
			}
		} else if (StageNo == 20) {
			highScoreText.text = highScore.ToString ();
			if (CLEARNo <= 19) {
				ShellText.text = "M_Shell increases!";
				Source_P.PlayOneShot(pon);
				Panel.SetActive(true);
			}
		} else if (StageNo == 25) {
			highScoreText.text = highScore.ToString ();
			if (CLEARNo <= 24) {
				ShellText.text = "C_Shell increases!";
				Source_P.PlayOneShot(pon);
				Panel.SetActive(true);
			}
		} else if (StageNo == 30) {
			highScoreText.text = highScore.ToString ();
			if (CLEARNo <= 29) {
				ShellText.text = "T_Shell increases!";
				Source_P.PlayOneShot(pon);
				Panel.SetActive(true);
			}
		} else {
			highScoreText.text = highScore.ToString ();
		}
	Save ();
	}

	public void Save(){
		PlayerPrefs.SetInt (highScoreKey, highScore);
		// Writes StageNo only when it is higher than what is stored. PlayerPrefs.Save then flushes
		// both keys to disk.
		if (PlayerPrefs.GetInt (CLEARNoKey, CLEARNo) < StageNo) { 
			PlayerPrefs.SetInt (CLEARNoKey, StageNo);
		}
		PlayerPrefs.Save ();
	}

}
