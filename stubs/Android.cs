// Stand-in for the phone (UnityEngine.AndroidJavaClass, AndroidJavaObject, AndroidJavaException)
// over a tiny model of it: the Unity player class com.unity3d.player.UnityPlayer with its
// currentActivity; the activity's getApplicationContext, getPackageName, getPackageManager and
// getSystemService("vibrator"); the package manager's getPackageInfo and GET_ACTIVITIES; the
// package info's versionName; the vibrator's vibrate(ms), recorded in Host.Vibrations. The package
// name and version are the app's settings (Application.identifier, Application.version). Any other
// class, method or field fails as on a phone.
using System;

namespace UnityEngine
{
    public class AndroidJavaException : Exception
    {
        public AndroidJavaException(string message) : base(message) { }
    }

    public class AndroidJavaObject
    {
        internal readonly string className;

        internal AndroidJavaObject(string className) { this.className = className; }

        AndroidJavaException Missing(string member)
        {
            return new AndroidJavaException("java.lang.NoSuchMethodError: no " + member + " in " + className);
        }

        public T Call<T>(string methodName, params object[] args)
        {
            return (T)Invoke(methodName, args);
        }

        public void Call(string methodName, params object[] args) { Invoke(methodName, args); }

        object Invoke(string methodName, object[] args)
        {
            switch (className + "." + methodName)
            {
                case "android.app.Activity.getApplicationContext":
                    return this;
                case "android.app.Activity.getPackageName":
                    return Application.identifier;
                case "android.app.Activity.getPackageManager":
                    return new AndroidJavaObject("android.content.pm.PackageManager");
                case "android.app.Activity.getSystemService":
                    // Only "vibrator" gives a service object; every other name gives null here,
                    // unlike Android, which returns the named system service.
                    if ((string)args[0] == "vibrator") return new AndroidJavaObject("android.os.Vibrator");
                    return null;
                case "android.content.pm.PackageManager.getPackageInfo":
                    if ((string)args[0] != Application.identifier)
                        throw new AndroidJavaException("android.content.pm.PackageManager$NameNotFoundException: " + args[0]);
                    return new AndroidJavaObject("android.content.pm.PackageInfo");
                case "android.os.Vibrator.vibrate":
                    StandIn.Host.vibrations.Add(Convert.ToInt64(args[0]));
                    return null;
            }
            throw Missing(methodName);
        }

        public T Get<T>(string fieldName)
        {
            if (className == "android.content.pm.PackageInfo" && fieldName == "versionName") return (T)(object)Application.version;
            throw Missing(fieldName);
        }

        public T GetStatic<T>(string fieldName)
        {
            switch (className + "." + fieldName)
            {
                case "com.unity3d.player.UnityPlayer.currentActivity":
                    return (T)(object)new AndroidJavaObject("android.app.Activity");
                case "android.content.pm.PackageManager.GET_ACTIVITIES":
                    return (T)(object)1;
            }
            throw Missing(fieldName);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
            // Any class but the Unity player class throws here, unlike a phone, where
            // AndroidJavaClass reaches any Java class the app can load.
            if (className != "com.unity3d.player.UnityPlayer")
                throw new AndroidJavaException("java.lang.ClassNotFoundException: " + className);
        }
    }
}
