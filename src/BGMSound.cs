using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Events;

public class BGMSound : MonoBehaviour
{
    public AudioSource Source;
    public AudioClip BGM;
    public static GameObject BGM_TitlePlan;
    // Start is called before the first frame update
    void Start()
    {
        // Only the most recent TitleBGM copy is kept in the static field, and it survives scene
        // loads.
        GameObject BGMs = Resources.Load("TitleBGM") as GameObject;
        BGM_TitlePlan = Instantiate(BGMs, transform.position, transform.rotation);
        Source = GetComponent<AudioSource>();
        GameObject.DontDestroyOnLoad(BGM_TitlePlan);
        // One static handler however often the scene loads; it reads only the static field.
        SceneManager.sceneUnloaded -= OnSceneUnloaded;
        SceneManager.sceneUnloaded += OnSceneUnloaded;
    }

    // シーン名でメッセージを取ってくる
    static void OnSceneUnloaded(Scene unloadedScene)
    {
        // Tests the scene active after the unload, not the unloaded one; the music goes 0.1 s
        // later.
        if (SceneManager.GetActiveScene().name == "PLANS")
        {
            GameObject.Destroy(BGM_TitlePlan, 0.1f);
        }
    }
}
