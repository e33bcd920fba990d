/*
 * Shows and saves the stage result. Start hides the labels and loads the high score, stored per
 * stage under "highScore"+StageNo, and the cleared-stage number from PlayerPrefs. BOSSDeadMessage
 * sets the score to player life × timer total + combo score, raises the high score if needed, and
 * saves.
 */
using UnityEngine;
using UnityEngine.UI;

public class Score_D : MonoBehaviour {
    public Text scoreText;
	public Text highScoreText;
	public Text ShellText;
    private int score = 0;
	public GameObject ScoreLabel;
	private int highScore = 0;
	public GameObject HighScoreLabel;
	public GameObject Player;
	public GameObject Timer;
	public int TotalTime;
	public string StageName;
	public int StageNo;
	public int CLEARNo;
	private string highScoreKey;
	private string CLEARNoKey;
	public AudioSource Source;
	public AudioClip pon;
	public GameObject Panel;
	public GameObject Panel_Pa;

    void Start () {
		ScoreLabel.SetActive(false);
		HighScoreLabel.SetActive(false);
		if (Panel != null) {
		Panel.SetActive(false);
		Panel_Pa.SetActive(false);}

		highScoreKey = "highScore"+StageNo;
		CLEARNoKey = "CLEARNo";
		// ハイスコアの取得
		Initialize ();

	Source = GetComponent<AudioSource>();
    }

	void Initialize () {
		score = 0;
		highScore = PlayerPrefs.GetInt(highScoreKey, 0);
		CLEARNo = PlayerPrefs.GetInt(CLEARNoKey, 0);
	Source = GetComponent<AudioSource>();
	}
	
	void BOSSDeadMessage (int Comboscore) {
		ScoreLabel.SetActive(true);
		HighScoreLabel.SetActive(true);
		PlayerHealth playerHealth = Player.gameObject.GetComponent<PlayerHealth>(); // PlayerHealthのスクリプトにアクセス
		int hp = playerHealth.life;
		// Stage 5 reads its time from Timer_Light_nightfall and, while CLEARNo is at most 4, shows
		// the unlock panels. Other stages read Timer.
		if (StageNo == 5) {
		Timer_Light_nightfall timer = Timer.gameObject.GetComponent<Timer_Light_nightfall>();
			TotalTime = (int)timer.totalTime;
			if (CLEARNo <= 4) {
				ShellText.text = "D_Shell increases!";
			Source.PlayOneShot (pon);
			Panel.SetActive (true);
				Panel_Pa.SetActive (true);
			}}
		else {
			Timer timer = Timer.gameObject.GetComponent<Timer>();
			TotalTime = (int)timer.totalTime;
			}
		// Life 3 with a total time of 40 and combo 0 gives a score of 120.
		score = hp * TotalTime + Comboscore;
		scoreText.text = score.ToString();
			if (score > highScore) {
            	highScore = score;
			}
		// On stage 5 with CLEARNo at most 4, this replaces the shell text set above and plays the
		// sound again.
		if (StageNo == 5) {
		highScoreText.text = highScore.ToString();
			if (CLEARNo <= 4) {
				ShellText.text = "Partner & D_Shell increases!";
				Source.PlayOneShot (pon);
			}}
		else {
		highScoreText.text = highScore.ToString();
		}
		Save ();
	}





        
 
		public void Save () {
			PlayerPrefs.SetInt(highScoreKey, highScore);
			// The saved clear number only rises, so replaying an earlier stage keeps the higher
			// record.
			if (PlayerPrefs.GetInt(CLEARNoKey, CLEARNo) < StageNo) {
				PlayerPrefs.SetInt (CLEARNoKey, StageNo);
			}
			PlayerPrefs.Save();
		}}
