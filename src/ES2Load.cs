/*
 * Wraps Easy Save 2 (the ES2 class) with loaders that never pass an exception to the caller: each
 * returns a given default, a default-filled array or an empty collection when the key is absent,
 * loading is switched off or the read fails. The static loadOn flag, set through LoadOn, is shared
 * by every loader and by Delete. Save methods retry once after deleting the key when the first
 * write throws.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ES2Load : MonoBehaviour
{
    /// <summary>
	/// Set this EasySave Setting
	/// </summary>
    public static ES2Settings a;
    
    /// <summary>
    /// While false, every loader returns its default and Delete removes nothing; fileCheck still
    /// reports the real state.
    /// </summary>
    static bool loadOn = true;
	/// <summary>
	/// When you do not want to load.
	/// </summary>
	/// <param name="t">If set to <c>true</c> t.</param>
    public static void LoadOn(bool t)
    {
        loadOn = t;
    }


    /// <summary>
    /// Returns exactly len ints: up to len stored values are copied and the rest stay 0, so 12
    /// stored into len 20 gives 12 values then 8 zeros, and 30 stored keeps the first 20. With len
    /// 0 the stored array comes back whole, or null when nothing was read.
    /// </summary>
    public static int[] LoadIntArray(int len, string key)
    {
        int[] re = new int[len];
        try
        {
            if (ES2.Exists(key) && loadOn)
            {
                int[] tmpLoad = ES2.LoadArray<int>(key);
                if (len == 0)
                {
                    return tmpLoad;
                }

                int length = tmpLoad.Length;
                if (length > len)
                {
                    length = len;
                }
                for (int i = 0; i < length; i++)
                {
                    re[i] = tmpLoad[i];
                }
            }
        }
        catch
        {
			// A failed read returns the default-filled array; with len 0 that is an empty array
			// rather than null.
			print("eeee");
            return re;
        }

        if (len == 0)
        {
            return null;
        }
        return re;
    }
    /// <summary>
    /// Same rules as LoadIntArray; DataVFennozo81Wrapper reads a 0 in the result's first slot as
    /// nothing saved.
    /// </summary>
    public static double[] LoadDoubleArray(int len, string key)
    {
        double[] re = new double[len];
        try
        {
            if (ES2.Exists(key) && loadOn)
            {
                double[] tmpLoad = ES2.LoadArray<double>(key);

                if (len == 0)
                {
                    return tmpLoad;
                }

                int length = tmpLoad.Length;
                if (length > len)
                {
                    length = len;
                }
                for (int i = 0; i < length; i++)
                {
                    re[i] = tmpLoad[i];
                }
            }
        }
        catch
        {
            return re;
        }

        if (len == 0)
        {
            return null;
        }
        return re;
    }
    /// <summary>
    /// Float version of the same copy; missing positions stay 0.
    /// </summary>
    public static float[] LoadFloatArray(int len, string key)
    {
        float[] re = new float[len];
        try
        {
            if (ES2.Exists(key) && loadOn)
            {
                float[] tmpLoad = ES2.LoadArray<float>(key);

                if (len == 0)
                {
                    return tmpLoad;
                }

                int length = tmpLoad.Length;
                if (length > len)
                {
                    length = len;
                }
                for (int i = 0; i < length; i++)
                {
                    re[i] = tmpLoad[i];
                }
            }
        }
        catch
        {
            return re;
        }

        if (len == 0)
        {
            return null;
        }
        return re;
    }

    /// <summary>
    /// Missing positions stay false.
    /// </summary>
    public static bool[] LoadBoolArray(int len, string key)
    {
        bool[] re = new bool[len];
        try
        {
            if (ES2.Exists(key) && loadOn)
            {
                bool[] tmpLoad = ES2.LoadArray<bool>(key);

                if (len == 0)
                {
                    return tmpLoad;
                }

                int length = tmpLoad.Length;
                if (length > len)
                {
                    length = len;
                }
                for (int i = 0; i < length; i++)
                {
                    re[i] = tmpLoad[i];
                }
            }
        }
        catch
        {
            return re;
        }

        if (len == 0)
        {
            return null;
        }
        return re;
    }


    /// <summary>
    /// Missing positions stay null, unlike the numeric versions.
    /// </summary>
    public static string[] LoadStringArray(int len, string key)
    {

        string[] re = new string[len];
        try
        {
            if (ES2.Exists(key) && loadOn)
            {
                string[] tmpLoad = ES2.LoadArray<string>(key);


                if (len == 0)
                {
                    return tmpLoad;
                }

                int length = tmpLoad.Length;
                if (length > len)
                {
                    length = len;
                }
                for (int i = 0; i < length; i++)
                {
                    re[i] = tmpLoad[i];
                }
            }
        }
        catch
        {
            return re;
        }
        if (len == 0)
        {
            return null;
        }
        return re;
    }



    /// <summary>
    /// Scalar loaders return the stored value only when the key exists and loading is on;
    /// otherwise, or on any exception, init comes back.
    /// </summary>
    public static string LoadString(string init, string key)
    {
        try
        {
            if (ES2.Exists(key) && loadOn)
            {
                return ES2.Load<string>(key);
            }
        }
        catch
        {
            return init;
        }
        return init;
    }

    public static int LoadInt(int init, string key)
    {
        try
        {
            if (ES2.Exists(key) && loadOn)
            {
                return ES2.Load<int>(key);
            }
        }
        catch
        {
            return init;
        }
        return init;
    }

    public static float LoadFloat(float init, string key)
    {
        try
        {
            if (ES2.Exists(key) && loadOn)
            {
                return ES2.Load<float>(key);
            }
        }
        catch
        {
            return init;
        }
        return init;
    }




    /// <summary>
    /// errorOn separates a failed read, which gives errorInit, from an absent key or disabled
    /// loading, which still give init.
    /// </summary>
    public static double LoadDouble(double init, string key, bool errorOn = false, double errorInit = 0)
    {
        try
        {
            if (ES2.Exists(key) && loadOn)
            {
                return ES2.Load<double>(key);
            }
        }
        catch
        {
            if (errorOn)
            {
                return errorInit;
            }
            else
            {
                return init;
            }
        }
        return init;
    }


    public static bool LoadBool(bool init, string key)
    {
        try
        {
            if (ES2.Exists(key) && loadOn)
            {
                return ES2.Load<bool>(key);
            }
        }
        catch
        {
            return init;
        }
        return init;
    }

    /// <summary>
    /// Returns a new empty list on absence or failure, so callers never receive null from this
    /// path.
    /// </summary>
    public static List<int> LoadListInt(string key)
    {
        try
        {
            if (ES2.Exists(key) && loadOn)
            {
                return ES2.LoadList<int>(key);
            }
        }
        catch
        {
            return new List<int>();
        }
        return new List<int>();
    }


    public static Dictionary<int, int> LoadDictInt(string key)
    {
        try
        {
            if (ES2.Exists(key) && loadOn)
            {
                return ES2.LoadDictionary<int, int>(key);
            }
        }
        catch
        {
            return new Dictionary<int, int>();
        }
        return new Dictionary<int, int>();
    }

    /// <summary>
    /// Generic form of LoadDictInt with the same empty-dictionary fallback.
    /// </summary>
    public static Dictionary<T1, T2> LoadDict<T1, T2>(string key)
    {
        try
        {
            if (ES2.Exists(key) && loadOn)
            {
                return ES2.LoadDictionary<T1, T2>(key);
            }
        }
        catch
        {
            return new Dictionary<T1, T2>();
        }
        return new Dictionary<T1, T2>();
    }




    /*以下セーブのコード*/
    public static void Save(Dictionary<int, int> value, string key)
    {
        try
        {
            ES2.Save(value, key);
        }
        catch
        {
            ES2.Delete(key);
            ES2.Save(value, key);
        }
    }

    /// <summary>
    /// If the first write throws, the key is deleted and written once more; an exception from that
    /// second write reaches the caller.
    /// </summary>
    public static void Save<T>(T value, string key)
    {
        try
        {
            ES2.Save(value, key);
        }
        catch
        {
            ES2.Delete(key);
            ES2.Save(value, key);
        }
    }

    public static void Save<T>(T[] value, string key)
    {
        try
        {
            ES2.Save(value, key);
        }
        catch
        {
            ES2.Delete(key);
            ES2.Save(value, key);
        }
    }

    public static void Save(List<int> value, string key)
    {
        try
        {
            ES2.Save(value, key);
        }
        catch
        {
            ES2.Delete(key);
            ES2.Save(value, key);
        }
    }

    /// <summary>
    /// Removes the key only if it exists and loadOn is true; exceptions are swallowed, so a failed
    /// delete returns quietly.
    /// </summary>
    public static void Delete(string key)
    {
		try
		{
			if (ES2.Exists(key) && loadOn)
			{
				ES2.Delete(key);
				return;
			}
		}
		catch
		{
		}
    }

	/// <summary>
	/// Checks existence directly, ignoring loadOn.
	/// </summary>
	public static bool fileCheck(string key){
		return ES2.Exists (key);
	}
}
