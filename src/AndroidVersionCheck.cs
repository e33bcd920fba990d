/*
 * Reads the installed app's version name on Android when the object starts and keeps it in
 * versionName. GetPackageInfo goes from Unity's current activity to the application context and
 * its package manager, then asks for this package's info. GetAppVersionName_Android reads the
 * versionName field from the returned Java object.
 */
using UnityEngine;

public class AndroidVersionCheck : MonoBehaviour
{
    public string versionName;

    void Start()
    {
        GetAppVersionName_Android();
    }

    // バージョンを取得
    private string GetAppVersionName_Android()
    {
        AndroidJavaObject packageInfo = GetPackageInfo();
        versionName = packageInfo.Get<string>("versionName");
        return versionName;
    }

    // パッケージ情報を取得
    private AndroidJavaObject GetPackageInfo()
    {
        AndroidJavaClass mainActicityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = mainActicityClass.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaObject context = currentActivity.Call<AndroidJavaObject>("getApplicationContext");
        AndroidJavaObject packageManager = context.Call<AndroidJavaObject>("getPackageManager");
        // GET_ACTIVITIES is read as a static int on the PackageManager object and passed as the
        // flags argument.
        AndroidJavaObject packageInfo = packageManager.Call<AndroidJavaObject>(
            "getPackageInfo"
            , context.Call<string>("getPackageName")
            , packageManager.GetStatic<int>("GET_ACTIVITIES")
        );

        return packageInfo;
    }
}
