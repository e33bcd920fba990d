/*
 * Swaps a boss chimney for three fire boxes after a delay: Start hides the boxes and shows the
 * chimney, then FireBoxwait waits FireBox_wait seconds, activates the boxes with a sound, and half
 * a second later hides the chimney.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SetFireBox : MonoBehaviour
{
    /// <summary>
    /// Whole seconds; the int is converted to float for WaitForSeconds.
    /// </summary>
    public int FireBox_wait;
    public GameObject FireBox;
    public GameObject FireBox1;
    public GameObject FireBox2;
    public GameObject BOSS_Chimney;
    public AudioSource Source;
    public AudioClip bon;
    // Start is called before the first frame update
    void Start()
    {
        Source = GetComponent<AudioSource>();

        //FireBox初期設定
        FireBox.SetActive(false);
        FireBox1.SetActive(false);
        FireBox2.SetActive(false);
        BOSS_Chimney.SetActive(true);

        IEnumerator coroutine = FireBoxwait();
        StartCoroutine(coroutine);

    }

    IEnumerator FireBoxwait()
    {
        yield return new WaitForSeconds(FireBox_wait);
        //FireBoxの描画オン
        FireBox.SetActive(true);
        FireBox1.SetActive(true);
        FireBox2.SetActive(true);
        Source.PlayOneShot(bon);
        // The half-second overlap keeps the chimney visible while the boxes appear.
        yield return new WaitForSeconds(0.5f);
        BOSS_Chimney.SetActive(false);

    }
}
