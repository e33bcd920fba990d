/*
 * Drives the stage's pause and clear UI. One pause button toggles Time.timeScale between 0 and 1
 * and shows the resume, restart and return buttons. A NEXTMessage starts the clear sequence, which
 * freezes time, reveals the exit buttons and shows a top banner ad. Every exit handler removes any
 * banner, may send DeadMessage to the InterstitialAd object, and restores timeScale before loading
 * a scene. PlayerHealth_EX reads Clear to skip its death sequence once the stage is cleared.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using GoogleMobileAds.Api;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System;

public class Pause_EX : MonoBehaviour
{
    public GameObject Resume_Button;
    public GameObject ReturnStageSelect_Button;
    bool Pause_button=false;
    public GameObject Next_Button;
public GameObject pause;
    public GameObject ReStart_Button;
    public AudioSource Source;
    public AudioClip BGM;
    public GameObject InterstitialAd;
    public int StageNo;
    public string adUnitId;
    public BannerView bannerView;
    public AdRequest request;
    public bool Clear=false;
     public Sprite sprite_stop;
    public Sprite sprite_play;
    // Start is called before the first frame update
    void Start()
    {
        Clear = false;
        Resume_Button.SetActive(false);
        ReturnStageSelect_Button.SetActive(false);
        ReStart_Button.SetActive(false);
        Next_Button.SetActive(false);
        Pause_button = false;
        Source = GetComponent<AudioSource>();
        Source.PlayOneShot(BGM);
    }

    public void OnPauseButtonClicked()
    {
        Image image = pause.GetComponent<Image>();
        // The first press freezes time and shows the three menu buttons; the next press undoes
        // both.
        if (Pause_button == false)
        {
            image.sprite = sprite_play;
            Time.timeScale = 0f;
            Resume_Button.SetActive(true);
            ReturnStageSelect_Button.SetActive(true);
            Pause_button = true;

            ReStart_Button.SetActive(true);
        }
        else
        {
            image.sprite = sprite_stop;
            Time.timeScale = 1f;
            Resume_Button.SetActive(false);
            ReturnStageSelect_Button.SetActive(false);
            Pause_button = false;

            ReStart_Button.SetActive(false);
        }
    }

    public void OnResumeButtonClicked()
    {
        Time.timeScale = 1f;
        Resume_Button.SetActive(false);
        ReturnStageSelect_Button.SetActive(false);
        Pause_button = false;
        ReStart_Button.SetActive(false);
    }

    /// <summary>
    /// This is received by name through SendMessage, and the Clear it sets is what PlayerHealth_EX
    /// checks.
    /// </summary>
    void NEXTMessage()
    {
        Clear = true;
        StartCoroutine(ClearCoroutine());
    }

    //クリアして、神罰したときの処理
    IEnumerator ClearCoroutine()
    {
        // Every sixth stage is a boss stage. StageNo 36 gives S 0, a 2 s wait and no Next button;
        // StageNo 37 gives S 1, a 1 s wait and Next.
        int S = (StageNo) % 6;
        if (S == 0)  //クリアした、ボスを倒したとき
        {            
            // WaitForSeconds runs on scaled time, so pausing during this wait holds the sequence
            // until time is resumed.
            yield return new WaitForSeconds(2f);
            Time.timeScale = 0f;
        }
        else     //クリアしたけど、ボスではないとき
        {
            yield return new WaitForSeconds(1f);
            Time.timeScale = 0f;

            Next_Button.SetActive(true);
        }

        if (StageNo != 42)
        {
            ReturnStageSelect_Button.SetActive(true);
        }

        adUnitId = "ca-app-pub-0000000000000000/0000000000";
        //new で、配布されたbannerviewのid を動的にバナーを表示できるように
        bannerView = new BannerView(
             adUnitId,
             AdSize.SmartBanner,
             AdPosition.Top);
        //回線も使うし、ユーザー情報が必要なので requestをリクエストする。
        AdRequest request = new AdRequest.Builder().Build();
        //loadaad はリクエストで、バナーを動的に表示させる、情報を乗せるのに必要
        bannerView.LoadAd(request);
        bannerView.Show();

    }






    public void OnNextButtonClicked()
    {
        // No null check here: Next_Button is shown in the same uninterrupted step of
        // ClearCoroutine that creates the banner, so it cannot be clicked before the banner
        // exists.
        bannerView.Hide();
        bannerView.Destroy();


        // Range(0, 2) on ints returns 0 or 1, so the interstitial is requested on about half of
        // the clicks.
        int X = UnityEngine.Random.Range(0, 2);
        if (X == 1)
        {
            InterstitialAd.SendMessage("DeadMessage");
        }
        StartCoroutine(NextCoroutine());
        return;

    }

    public void OnReturnStageSelectButtonClicked()
    {
        // The banner exists only once the clear's wait is over, so it is destroyed only then.
        if (bannerView != null) //クリアしてから、行ったとき
        {
            bannerView.Hide();
            bannerView.Destroy();
        }




        int S = (StageNo) % 6;
        // A boss clear always requests the interstitial; any other exit through here does so with
        // even chance.
        if (S == 0 && Clear)    //ボスを倒したか確認
        {
            InterstitialAd.SendMessage("DeadMessage");
        }
        else
        {
            int X = UnityEngine.Random.Range(0, 2);
            if (X == 1)
            {
                InterstitialAd.SendMessage("DeadMessage");
            }
        }
        StartCoroutine(TitleCoroutine());
        return;
    }

    public void OnRestartButtonClicked()
    {
        if (bannerView != null)
        {
            bannerView.Hide();
            bannerView.Destroy();
        }
        int X = UnityEngine.Random.Range(0, 2);
        if (X == 1)
        {
            InterstitialAd.SendMessage("DeadMessage");
        }
        StartCoroutine(ReStartCoroutine());
        return;

    }

    /// <summary>
    /// timeScale is restored before the wait, because WaitForSeconds would never end while the
    /// freeze holds it at 0. The other two scene coroutines rely on the same order.
    /// </summary>
    IEnumerator NextCoroutine()
    {
        Time.timeScale = 1f;
        yield return new WaitForSeconds(1f);
        StageNo++;
        // StageNo 31 becomes 32 and loads scene EX-2; the increment is used only to form this
        // name.
        int S = StageNo - 30;
        string S_No = S.ToString();
        SceneManager.LoadScene("EX-" + S_No);
        yield break;
    }

    IEnumerator TitleCoroutine()
    {
        Time.timeScale = 1f;
        yield return new WaitForSeconds(0.01f);
        SceneManager.LoadScene("Title_EX");
        yield break;
    }

    IEnumerator ReStartCoroutine()
    {
        Time.timeScale = 1f;
        yield return new WaitForSeconds(0.1f);
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        yield break;
    }
}
