/*
 * Debug logging helpers grouped by category. Every method except CheckTDEBUG logs only when its
 * DebugMana.inst flag is on, most with a colored rich-text tag. Because of
 * [Conditional("TDEBUG")], calls and their argument expressions are dropped wherever TDEBUG is not
 * defined.
 */
using UnityEngine;
using System.Diagnostics;

public class DebugLog
{
	/// <summary>
	/// Logs whenever compiled in, without reading DebugMana, so it confirms that the TDEBUG symbol
	/// is set.
	/// </summary>
	[Conditional("TDEBUG")]
	public static void CheckTDEBUG()
	{
		UnityEngine.Debug.Log("<color=#F42>TDEBUG: ON</color>");
	}

    /// <summary>ゲームの初期化まわり</summary>
    [Conditional("TDEBUG")]
    public static void GameInit(string t)
    {
        if (DebugMana.inst.isDebugLogGameInit) {
            UnityEngine.Debug.Log("<color=#4FF>[ゲーム初期化]</color> " + t);
        }
    }

    /// <summary>保存まわり</summary>
    [Conditional( "TDEBUG" )]
    public static void Save( string t )
	{
        if ( DebugMana.inst.isDebugLogSave ) {
            UnityEngine.Debug.Log( "<color=#484>[保存]</color> " + t );
        }
    }
    /// <summary>リアルタイムなWWW通信</summary>
    [Conditional("TDEBUG")]
    public static void WWW(string t)
    {
        if (DebugMana.inst.isDebugLogWWW) {
            UnityEngine.Debug.Log("<color=#66F>[WWW]</color> " + t);
        }
    }
    /// <summary>リプレイWWW通信</summary>
    [Conditional("TDEBUG")]
    public static void ReWWW(string t)
    {
        if (DebugMana.inst.isDebugLogReWWW) {
            UnityEngine.Debug.Log("<color=#49F>[ReWWW]</color> " + t);
        }
    }

    /// <summary>課金まわり</summary>
    [Conditional("TDEBUG")]
    public static void KAKIN(string t)
    {
        if (DebugMana.inst.isDebugLogKAKIN) {
            // The sandbox note is appended only when the category flag is also on, because it sits
            // inside that check.
            if (DebugMana.inst.isDebugKAKIN_SandBox) {
                t += " <color=#E44>サンドボックス購入(※端末がサンドボックスか確認する※)</color>";
            }
            UnityEngine.Debug.Log("<color=#4E4>[課金]</color> " + t);
        }
    }
    /// <summary>広告表示</summary>
    [Conditional("TDEBUG")]
    public static void AD(string t)
    {
        if (DebugMana.inst.isDebugLogAD) {
            UnityEngine.Debug.Log("<color=#E94>[広告]</color> " + t);
        }
    }

    /// <summary>アップデート・時間取得まわり</summary>
    [Conditional("TDEBUG")]
    public static void UpdOrTime(string t)
    {
        if (DebugMana.inst.isDebugLogUpdOrTime) {
            UnityEngine.Debug.Log("<color=#EE4>[アップデートor時間取得]</color> " + t);
        }
    }


    /// <summary>その他のログ</summary>
    [Conditional("TDEBUG")]
    public static void Other(string t)
    {
        if (DebugMana.inst.isDebugLogOther) {
            UnityEngine.Debug.Log("<color=#D6D>[その他]</color> " + t);
        }
    }
	[Conditional("TDEBUG")]
    public static void ScreenLog(string t)
    {
        // Shares the isDebugLogOther flag with Other and Warning but logs the text without a tag.
        if (DebugMana.inst.isDebugLogOther) {
            UnityEngine.Debug.Log(t);
        }
    }

    /// <summary>デバッグ専用の警告</summary>
    [Conditional("TDEBUG")]
	public static void Warning( string t)
	{
		if ( DebugMana.inst.isDebugLogOther ) {
			// Written with Debug.Log, not Debug.LogWarning, so it appears as an ordinary entry
			// marked only by the yellow tag.
			UnityEngine.Debug.Log( "<color=#FF0>[警告]</color> " + t );
		}
	}
}
