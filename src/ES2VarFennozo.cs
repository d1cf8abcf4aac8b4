/*
 * Wraps ES2 reads and writes so that callers get a default value instead of an exception when a
 * key is missing or a load fails, and a failed save is retried once. Plain Load and Save methods
 * take a full key. The Tag methods build the key from a numbered slot, and the array Tag loads can
 * fall back to that slot's backup copy. backupTag copies a slot file to its backup as raw bytes,
 * and hukugenTag copies it back; SaveTag calls hukugenTag after a failed write and then retries.
 * The static loadOn flag gates every Load method and Delete, but not saves or fileCheck.
 */
using System.Collections.Generic;
using UnityEngine;

public class ES2VarFennozo
{
	/// <summary>
	/// When false, each Load method returns its default and Delete does nothing, while saves still
	/// write.
	/// </summary>
	private static bool loadOn = true;

	public static readonly string headname = "viroD";

	public static readonly string backupname = "bb/v";

	/// <summary>
	/// Copies the stored array into a new array of exactly len elements. With len 3, a stored
	/// [5,6,7,8] gives [5,6,7] and a stored [5] gives [5,0,0]. A missing key or failed load leaves
	/// default values. A len of 0 instead returns the stored array untouched, or null when the key
	/// is missing, but an empty array when the load throws. The four array loads below follow the
	/// same rules.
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
	/// Returns the stored value, or init when the key is missing, loadOn is false or the load
	/// throws; the scalar loads below follow this pattern.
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
	/// errorInit replaces init only when the load throws and errorOn is true; a missing key still
	/// gives init.
	/// </summary>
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
	/// A new empty list stands in for a missing or unreadable key; LoadDict does the same with an
	/// empty dictionary.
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

	/// <summary>
	/// Tag keys take the form headname + fileID + "?tag=" + key, so fileID 2 and key "hp" read
	/// "viroD2?tag=hp"; the part before "?tag=" is the slot file that backupTag and hukugenTag copy
	/// whole.
	/// </summary>
	public static float LoadFloatTag(float init, int fileID, string key)
	{
		key = headname + fileID + "?tag=" + key;
		return LoadFloat(init, key);
	}

	/// <summary>
	/// addHeadName is put in front of the whole tag key, giving for example "x" + "viroD2?tag=hp".
	/// </summary>
	public static int LoadIntTag(int init, int fileID, string key, string addHeadName = null)
	{
		key = headname + fileID + "?tag=" + key;
		if (addHeadName != null)
		{
			key = addHeadName + key;
		}
		return LoadInt(init, key);
	}

	public static double LoadDoubleTag(double init, int fileID, string key, string addHeadName = null)
	{
		key = headname + fileID + "?tag=" + key;
		if (addHeadName != null)
		{
			key = addHeadName + key;
		}
		return LoadDouble(init, key);
	}

	public static string LoadStringTag(string init, int fileID, string key)
	{
		key = headname + fileID + "?tag=" + key;
		return LoadString(init, key);
	}

	/// <summary>
	/// With len above zero the first load always returns len elements, so the backup key is read
	/// only when len is 0 and the slot key gave null or an empty array.
	/// </summary>
	public static double[] LoadDoubleArrayTag(int len, int fileID, string key)
	{
		string tagKey = headname + fileID + "?tag=" + key;
		double[] loaded = LoadDoubleArray(len, tagKey);
		if (loaded == null || loaded.Length == 0)
		{
			return LoadDoubleArray(len, getBackUpName(fileID) + "?tag=" + key);
		}
		return loaded;
	}

	/// <summary>
	/// The backup key is built without addHeadName, so the fallback reads the plain backup slot for
	/// key.
	/// </summary>
	public static int[] LoadIntArrayTag(int len, int fileID, string key, string addHeadName = null)
	{
		string tagKey = headname + fileID + "?tag=" + key;
		if (addHeadName != null)
		{
			tagKey = addHeadName + tagKey;
		}
		int[] loaded = LoadIntArray(len, tagKey);
		if (loaded == null || loaded.Length == 0)
		{
			return LoadIntArray(len, getBackUpName(fileID) + "?tag=" + key);
		}
		return loaded;
	}

	public static string[] LoadStringArrayTag(int len, int fileID, string key)
	{
		string tagKey = headname + fileID + "?tag=" + key;
		string[] loaded = LoadStringArray(len, tagKey);
		if (loaded == null || loaded.Length == 0)
		{
			return LoadStringArray(len, getBackUpName(fileID) + "?tag=" + key);
		}
		return loaded;
	}

	public static List<int> LoadListIntTag(int fileID, string key, string addHeadName = null)
	{
		string tagKey = headname + fileID + "?tag=" + key;
		if (addHeadName != null)
		{
			tagKey = addHeadName + tagKey;
		}
		return LoadListInt(tagKey);
	}

	public static Dictionary<T1, T2> LoadDictTag<T1, T2>(int fileID, string key, string addHeadName = null)
	{
		string tagKey = headname + fileID + "?tag=" + key;
		if (addHeadName != null)
		{
			tagKey = addHeadName + tagKey;
		}
		return LoadDict<T1, T2>(tagKey);
	}

	/// <summary>
	/// True when every element is zero, and also for an empty array.
	/// </summary>
	public static bool on0(double[] t)
	{
		for (int i = 0; i < t.Length; i++)
		{
			if (t[i] != 0.0)
			{
				return false;
			}
		}
		return true;
	}

	public static bool on0(int[] t)
	{
		for (int i = 0; i < t.Length; i++)
		{
			if (t[i] != 0)
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Maps a slot number to its backup file name as ((fileID + 1) * 2 + 3) * 2 + 1, so fileID 0
	/// gives "bb/v11s" and fileID 1 gives "bb/v15s".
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
	/// Copies the whole slot file byte for byte to its backup name. A missing slot or an empty read
	/// writes nothing, so an existing backup is kept. If the raw write throws, the backup is
	/// deleted through the loadOn-gated Delete and written once more.
	/// </summary>
	public static void backupTag(int fileID)
	{
		if (fileCheck(headname + fileID))
		{
			byte[] fileData = ES2.LoadRaw(headname + fileID);
			if (fileData.LongLength != 0)
			{
				try
				{
					ES2.SaveRaw(fileData, getBackUpName(fileID));
				}
				catch
				{
					Delete(getBackUpName(fileID));
					ES2.SaveRaw(fileData, getBackUpName(fileID));
				}
			}
		}
	}

	/// <summary>
	/// Reports whether a backup exists for the slot, the same test hukugenTag makes before it
	/// restores.
	/// </summary>
	public static bool hukugenTagFileCheck(int fileID)
	{
		return fileCheck(getBackUpName(fileID));
	}

	/// <summary>
	/// Overwrites the slot file with its backup. Nothing happens if the backup is missing, and a
	/// backup whose load throws is treated as empty, so the slot is left as it was.
	/// </summary>
	public static void hukugenTag(int fileID)
	{
		if (!fileCheck(getBackUpName(fileID)))
		{
			return;
		}
		byte[] fileData = new byte[0];
		try
		{
			fileData = ES2.LoadRaw(getBackUpName(fileID));
		}
		catch
		{
			fileData = new byte[0];
		}
		if (fileData.LongLength != 0)
		{
			Delete(headname + fileID);
			ES2.SaveRaw(fileData, headname + fileID);
		}
	}

	/// <summary>
	/// Writes to the tag key in the slot file. On failure it logs, restores the slot from its
	/// backup with hukugenTag and writes once more, letting a second failure escape. The other
	/// SaveTag overloads do the same for their types.
	/// </summary>
	public static void SaveTag(List<int> value, int fileID, string key)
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

	public static void SaveTag(int value, int fileID, string key)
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
	/// On failure the key is removed with ES2.Delete directly, outside the loadOn gate, and the
	/// write is retried once; the other Save overloads repeat this.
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
	/// Removes the key only when it exists and loadOn is true, and discards any exception.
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
	/// Not gated by loadOn, so it reports the stored state even when loads are switched off.
	/// </summary>
	public static bool fileCheck(string key)
	{
		return ES2.Exists(key);
	}
}
