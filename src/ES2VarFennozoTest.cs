/*
 * Wraps ES2 so that loads return a default when the key is missing, the load fails or loadOn is
 * false, and plain saves retry once after deleting the key. Tag methods address entries inside the
 * slot file headname + fileID. SaveTag restores that file from its backup with hukugenTag before
 * its single retry, and backupTag and hukugenTag copy whole slot files as raw bytes. headname
 * matches ES2VarFennozo, so the two classes read and write the same slot files.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Copy of ES2VarFennozo with fewer members. Its tag loads never fall back to the backup file.
/// </summary>
public class ES2VarFennozoTest
{
	/// <summary>
	/// Gates every Load method and Delete here; saves and fileCheck ignore it.
	/// </summary>
	private static bool loadOn = true;

	public static readonly string headname = "viroD";

	public static readonly string backupname = "bb/v";

	/// <summary>
	/// Returns exactly len elements, truncated or padded with defaults; for example, len 2 with a
	/// stored [4,5,6] gives [4,5]. A len of 0 returns the stored array itself, null for a missing
	/// key, or an empty array when the load throws. The other array loads match.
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
			return re;
		}
		if (len == 0)
		{
			return null;
		}
		return re;
	}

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
	/// Scalar loads return init for a missing key, a false loadOn or a thrown load; only LoadDouble
	/// can return errorInit instead, and only for a thrown load when errorOn is true.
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

	public static double LoadDouble(double init, string key, bool errorOn = false, double errorInit = 0.0)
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
			return errorOn ? errorInit : init;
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
	/// A missing or unreadable list comes back as a new empty list.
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

	/// <summary>
	/// Keys take the form headname + fileID + "?tag=" + key; fileID 3 and key "lv" give
	/// "viroD3?tag=lv".
	/// </summary>
	public static float LoadFloatTag(float init, int fileID, string key)
	{
		key = headname + fileID + "?tag=" + key;
		return LoadFloat(init, key);
	}

	public static int LoadIntTag(int init, int fileID, string key)
	{
		key = headname + fileID + "?tag=" + key;
		return LoadInt(init, key);
	}

	/// <summary>
	/// Unlike ES2VarFennozo, a null or empty result is returned as is, with no read from the backup.
	/// </summary>
	public static double[] LoadDoubleArrayTag(int len, int fileID, string key)
	{
		// With len 0 and no stored entry this returns null; with len above zero a missing entry
		// gives len zeros.
		key = headname + fileID + "?tag=" + key;
		return LoadDoubleArray(len, key);
	}

	/// <summary>
	/// Unlike the version in ES2VarFennozo, this takes no addHeadName prefix, so only keys that
	/// start with headname can be read.
	/// </summary>
	public static int[] LoadIntArrayTag(int len, int fileID, string key)
	{
		key = headname + fileID + "?tag=" + key;
		return LoadIntArray(len, key);
	}

	/// <summary>
	/// Same mapping as ES2VarFennozo, so both classes share backup files. For example, fileID 1 gives
	/// "bb/v15s".
	/// </summary>
	private static string getBackUpName(int fileID)
	{
		fileID++;
		fileID *= 2;
		fileID += 3;
		fileID *= 2;
		fileID++;
		return backupname + fileID + "s";
	}

	/// <summary>
	/// Copies the slot file to its backup, with the same rules as ES2VarFennozo: nothing is copied from
	/// a missing or empty slot, and a failed write is retried once after a delete.
	/// </summary>
	public static void backupTag(int fileID)
	{
		if (fileCheck(headname + fileID))
		{
			byte[] rawData = ES2.LoadRaw(headname + fileID);
			if (rawData.LongLength != 0)
			{
				try
				{
					ES2.SaveRaw(rawData, getBackUpName(fileID));
				}
				catch
				{
					Delete(getBackUpName(fileID));
					ES2.SaveRaw(rawData, getBackUpName(fileID));
				}
			}
		}
	}

	/// <summary>
	/// Restores the slot file from its backup as raw bytes. It returns early when no backup exists,
	/// and a backup whose load throws counts as empty, which leaves the slot untouched.
	/// </summary>
	public static void hukugenTag(int fileID)
	{
		if (!fileCheck(getBackUpName(fileID)))
		{
			return;
		}
		byte[] rawData = new byte[0];
		try
		{
			rawData = ES2.LoadRaw(getBackUpName(fileID));
		}
		catch
		{
			rawData = new byte[0];
		}
		if (rawData.LongLength != 0)
		{
			// This Delete is gated by loadOn, while the SaveRaw that follows is not.
			Delete(headname + fileID);
			ES2.SaveRaw(rawData, headname + fileID);
		}
	}

	/// <summary>
	/// On a failed write this logs the key, restores the slot from its backup and tries once more;
	/// a second failure is not caught. The SaveTag overloads below work the same way.
	/// </summary>
	public static void SaveTag(int[] value, int fileID, string key)
	{
		key = headname + fileID + "?tag=" + key;
		try
		{
			ES2.Save(value, key);
		}
		catch
		{
			Debug.Log("SaveTag失敗:" + key + " " + value);
			hukugenTag(fileID);
			ES2.Save(value, key);
		}
	}

	public static void SaveTag(double[] value, int fileID, string key)
	{
		key = headname + fileID + "?tag=" + key;
		try
		{
			ES2.Save(value, key);
		}
		catch
		{
			Debug.Log("SaveTag失敗:" + key + " " + value);
			hukugenTag(fileID);
			ES2.Save(value, key);
		}
	}

	public static void SaveTag(double value, int fileID, string key)
	{
		key = headname + fileID + "?tag=" + key;
		try
		{
			ES2.Save(value, key);
		}
		catch
		{
			Debug.Log("SaveTag失敗:" + key + " " + value);
			hukugenTag(fileID);
			ES2.Save(value, key);
		}
	}

	/// <summary>
	/// The catch deletes the key with ES2.Delete directly, outside the loadOn gate, then repeats
	/// the save once; the overloads below do the same.
	/// </summary>
	public static void Save(bool value, string key)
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

	public static void Save(double value, string key)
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

	public static void Save(double[] value, string key)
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

	public static void Save(int value, string key)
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

	public static void Save(int[] value, string key)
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

	public static void Save(string value, string key)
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

	public static void Save(string[] value, string key)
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
	/// Does nothing when loadOn is false or the key is missing, and swallows any exception from
	/// ES2.
	/// </summary>
	public static void Delete(string key)
	{
		try
		{
			if (ES2.Exists(key) && loadOn)
			{
				ES2.Delete(key);
			}
		}
		catch
		{
		}
	}

	/// <summary>
	/// Checks whether a key exists without looking at loadOn.
	/// </summary>
	public static bool fileCheck(string key)
	{
		return ES2.Exists(key);
	}
}
