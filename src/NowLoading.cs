/*
 * Shows a progress bar while the HOME scene loads in the background: Awake starts LoadData, which
 * holds activation back and moves the slider each frame until Unity reports 0.9, then lets the
 * scene switch in and hides the loading UI.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class NowLoading : MonoBehaviour
{
    private AsyncOperation async;
    [SerializeField]
    public GameObject loadUI;
    Slider slider;
    public GameObject LSlider;

    void Awake()
    {
        loadUI.SetActive(true);
        slider = LSlider.GetComponent<Slider>();
        StartCoroutine("LoadData");
    }

    // Start is called before the first frame update
    void Start()
    {

    }

    IEnumerator LoadData()
    {
        async = SceneManager.LoadSceneAsync("HOME");
        async.allowSceneActivation = false;
        while (async.progress < 0.9f)
        {
            slider.value = async.progress / 0.8f; //進捗表示用Sliderを設定
            yield return null;
        }
        async.allowSceneActivation = true;
        loadUI.SetActive(false);
    }
}
