/// <summary>
/// Same as ES2VarFennozo's Delete and fileCheck, but without the loadOn gate.
/// </summary>
public class ES2Sousa
{
	public static void Delete(string key)
	{
		try
		{
			if (ES2.Exists(key))
			{
				ES2.Delete(key);
			}
		}
		catch
		{
		}
	}

	public static bool fileCheck(string key)
	{
		return ES2.Exists(key);
	}
}
