/*
 * Caches platform facts in static fields so each lookup runs once: the Android SDK level is read
 * through the Java bridge, and an OS code comes from Application.platform and is also kept as a
 * string. Free cache storage in MB is recomputed on every call. -2 marks 'not yet queried' and -1
 * marks a failed lookup.
 */
using UnityEngine;

public class SystemData
{
    // "android.os.Build$VERSION"  SDK_INT

    static int _tandroidapi = -2;
    public static int GetAndroidAPI()
    {
        if (_tandroidapi == -2)
        {
            // Set to -1 before the Java call so that a failure is cached and never retried; the
            // catch returns that -1.
            _tandroidapi = -1;
            AndroidJavaClass osdata;
            try
            {
                osdata = new AndroidJavaClass("android.os.Build$VERSION");
                _tandroidapi = osdata.GetStatic<int>("SDK_INT");
            }
            catch
            {
                return _tandroidapi;
            }
        }
        return _tandroidapi;
    }

    public static float GetAkiryouryouMB()
    {
        try
        {
            using (var st = new AndroidJavaObject("android.os.StatFs", Application.temporaryCachePath))
            {
                float count = st.Call<int>("getAvailableBlocks");
                float size = st.Call<int>("getBlockSize");
                // Free blocks times block size, scaled to MB: 1000 blocks of 4096 bytes give
                // 4,096,000 / 1,048,576 ≈ 3.9.
                return (count * size) / (1024 * 1024);
            }
        }
        catch
        {
            return -1;
        }
    }

    static int _tiosapi = -2;
    public static int GetiOSVersion()
    {
        if (_tiosapi == -2)
        {
            _tiosapi = -1;
        }
        return _tiosapi;
    }

    static int tOS = -1;
    public static int GetOSInt()
    {
        if (tOS <= -1)
        {
            int n;
            if (Application.platform == RuntimePlatform.IPhonePlayer) n = 2;
            else n = 1;
            tOS = n;
        }
        return tOS;
    }
    static string tOSStr = string.Empty;
    public static string GetOSStr()
    {
        if (tOSStr.Length == 0)
        {
            tOSStr = GetOSInt().ToString();
        }
        return tOSStr;
    }

    static int _isIphoneX = -2;
    public static bool IsIphoneX()
    {
        return false;
    }

    public static bool IsUnityEditor()
    {
        return false;
    }

}
