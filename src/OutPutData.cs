/*
 * Builds one multi-line debug report of save-data values, one "label:value" line each, and writes
 * it with a single Debug.Log. OutPut returns at once unless DebugMana's isDebugLogALL is set.
 * Otherwise it reads DataVFennozo7, 13, 73 and 81, VerasionMana and ItemFuncExtends through their
 * inst fields, so those instances must exist before it is called. The static helpers read indexed
 * slots or format arrays for the report.
 */
using UnityEngine;
/// <summary>
/// 全セーブデータの出力
/// </summary>
public class OutPutData : MonoBehaviour
{
    /// <summary>
    /// Separator appended after every entry.
    /// </summary>
    const string n = "\n";
    public OutPutData() {
       
    }

	/// <summary>
	/// 全セーブデータを出力
	/// </summary>
	public static void OutPut() {
        // Returning early skips all the string building and lookups below when the flag is off.
        if (!DebugMana.inst.isDebugLogALL) { return; }

       string str = string.Empty;
       // startTime entries 0, 1 and 2 are each converted from Unix time before formatting.
       str +=  "開始時刻:" + GALBETIATime.strDataTime(GALBETIATime.FromUnixTime(DataVFennozo13.inst.startTime[0])) + n;
        str +=  "開始時刻MIN:" + GALBETIATime.strDataTime(GALBETIATime.FromUnixTime(DataVFennozo13.inst.startTime[1])) + n;
        str +=  "開始時刻MAX:" + GALBETIATime.strDataTime(GALBETIATime.FromUnixTime(DataVFennozo13.inst.startTime[2])) + n;
        str +=  "バージョン履歴:" + DataVFennozo81.inst.versionStr + n;
        str +=  "バージョンFIRST:" + VerasionMana.inst.firstVarInt + n;
        str +=  "バージョンMAX:" + VerasionMana.inst.maxVarInt + n;
        str +=  "バージョン現在:" + VerasionMana.currentVarInt + n;
        str +=  "pto15-fileCheck(-1ならptoにデータあり):" + pto15(0) + n;
        str +=  "playerID:" + pto15(1) + n;
        str +=  "MID:" + pto15(2) + n;
        str +=  "プレイ時間:" + pto15(4) + n;
        str +=  "プレイ合計時間(現ダンジョン除く):" + pto15(5) + n;
        str +=  "アプリ起動回数:" + pto15(6) + n;
        str +=  "リセット回数:" + pto15(7) + n;
        str +=  "起動ボーナス用セーブ時間:" + pto15(9) + n;
        str +=  "リセット時のバージョン(ダンジョンバージョン):" + pto15(10) + n;
        str +=  "ファイアーソードの数:" + pto15(11) + n;
        str +=  "ファイアーソード購入数:" + pto15(12) + n;
        // Reads ItemFuncExtends.inst, so ItemFuncExtends.init must have run first.
        str +=  "実際のファイアーソードの数:" + ItemFuncExtends.inst.getItemLV(46) + n;
        str +=  "カメラY座標:" + pto15(13) + n;
        str +=  "ログインボーナス獲得最後の時間:" + pto15(14) + n;
        str +=  "ログインボーナス獲得数:" + pto15(15) + n;
        str +=  "現在のコイン:" + L.Tani(DataVFennozo7.inst.coinExp) + n;
        str +=  "現在ダンジョンの累計コイン:"+ L.Tani(DataVFennozo7.inst.coinRuikeiExp) + n;
        str +=  "全ダンジョンの累計コイン:" + L.Tani(DataVFennozo7.inst.coinRuikeiSumExp) + n;
        str +=  "クリスタル購入順:" + DataVFennozo13.inst.crystalBuyIDZyun + n;
        str +=  "クリスタル購入回数:" + strArrayCh(DataVFennozo13.inst.crystalBuyIDTimes) + n;
        str +=  "クリスタル購入合計:" + StaticMana.inst.mainParaMana.getCrystalBuyTimes() + n;
        str +=  "宝箱設置情報(ダンジョン開始するまで初期化されない,5階ずつ表示,途中まで表示):" + enemyDropItemInfo_() +n;
        str +=  "勇者LV:" + strArrayCh(DataVFennozo7.inst.heroSkillLV) + n;
        str +=  "戦士LV:" + strArrayCh(DataVFennozo7.inst.lvMy) + n;
        str +=  "DataViro73初期化番号:" + DataVFennozo73.inst.activeData + n;
        // sum skips -1, so free ID slots add nothing; the result totals the ID values rather than
        // counting them.
        str +=  "武器の種類番号の合計:" + sum(DataVFennozo73.inst.itemID) + n;
        str +=  "武器のLVの合計:" + sum(DataVFennozo73.inst.itemLV) + n;
        // The same level array is printed twice: in full with a trailing comma, then cut after the
        // last non-zero entry.
        str +=  "武器IDのLV:" + strArrayCh(DataVFennozo73.inst.itemLV) + n;
        str +=  "武器IDのLV:" + strArrayCh2(DataVFennozo73.inst.itemLV) + n;
        str +=  "未獲得アイテムの獲得時の階層合計:" + sum(DataVFennozo73.inst.notGetItemData) + n;
        str +=  "使ったクリスタル:" + gei(4) + n;
        str +=  "無料獲得クリスタル:" + gei(5) + n;
        str +=  "全ダンジョン最高階:" + gei(6) + n;
        str +=  "動画広告開く:" + gei(7) + n;
        str +=  "動画広告閉じる:" + gei(8) + n;
        str +=  "スキルONOFFx4(スキル関係は別で初期化してる):" + gei(9) + n;
        str +=  "スキル時間1:" + gei(10) + n;
        str +=  "スキル時間2:" + gei(11) + n;
        str +=  "スキル時間3:" + gei(12) + n;
        str +=  "スキル時間4:" + gei(13) + n;
        str +=  "敵から獲得したアイテムの合計数(バグあり):" + gei(14) + n;
        str +=  "アイテム獲得最高階:" + gei(15) + n;
        str +=  "敵死亡:" + gei(16) + n;
        str +=  "累計敵死亡:" + gei(17) + n;
        str +=  "敵作成:" + gei(18) + n;
        str +=  "累計作成:" + gei(19) + n;
        str +=  "起動獲得コイン(ネット未接続時の一時保存):" + L.Tani(DataVFennozo81.inst.kidouBonusCoin) + n;
        str +=  "起動獲得コインの獲得時の時間:" + gei(21) + n;
        str +=  "getItemIDがバグった回数(よくわからない):" + gei(22) + n;
        str +=  "金宝箱ドロップ数:" + gei(23) + n;
        str +=  "現在の最上階:" + bfo25(0) + n;
        str +=  "現在のアイテム獲得の最高階層:" + bfo25(1) + n;
        str +=  "未獲得のアイテム数:" + bfo25(2) + n;
        str +=  "アイテムLV合計:" + bfo25(3) + n;
        str +=  "クリスタル:" + bfo25(4) + n;
        str +=  "作成した勇者数:" + bfo25(5) + n;
        str +=  "設定した自動封印:" + bfo25(6) + n;
        str +=  "動画視聴開始時刻(差し引きで見たか確認する):" + bfo25(7) + n;
        str +=  "金箱最高階層:" + bfo25(8) + n;
        str += "未獲得の金箱最高階層:" + bfo25(9) + n;
        Debug.Log(str);
    }

	/// <summary>
	/// gei, bfo25 and pto15 are plain index reads; a setnum outside the array throws, as with any
	/// C# array access.
	/// </summary>
	public static double gei(int setnum) {
		return DataVFennozo81.inst.gei[setnum];
	}


	public static int bfo25(int setnum) {
		return DataVFennozo81.inst.bfo25[setnum];
	}
	public static double pto15(int setnum) {
		return DataVFennozo81.inst.pto15[setnum];
	}




	/// <summary>
	/// -1はカウントしない
	/// </summary>
	public static double sum(int[] t, int p = 0) {
		// Same rule as ItemFuncExtends.sum, but the total is a double.
		double total = 0;
		for (int a = p; a < t.Length; a++) {
			if (t[a] != -1) {
				total += t[a];
			}
		}
		return total;
	}

	public static string strArrayCh(int[] t)
	{
		// Every element is followed by a comma, the last one too; e.g. [1,2] gives "[1,2,]".
		if (t==null){ return "nullエラー"; };
		string str = "[";
		for (int a = 0; a < t.Length; a++)
		{
			str += t[a] + ",";
		}
		str +="]";

		return str;
	}

	public static string strArrayCh2(int[] t) {
		if (t == null){ return "nullエラー"; }
		string str = "[";
		int saik = 0;
		// Finds one past the last non-zero element, so trailing zeros are dropped and all-zero or
		// empty input gives "[]"; e.g. [3,0,5,0,0] gives "[3,0,5]".
		for (int a = t.Length - 1; a >= 0; a--) {
			if (t[a] != 0) {
				saik = a + 1;
				break;
			}
		}
		for (int a = 0; a < saik; a++) {
			str += t[a];
			if (saik > a + 1) {
				str += ",";
			}
		}

		str += "]";

		return str;
	}

	public static string enemyDropItemInfo_()
	{
		string str = string.Empty;

		// Reads indices 4, 9, 14 up to 494, so 99 values, each followed by a comma; the array must
		// hold at least 495 entries.
		for (int a = 5; a < 500; a += 5)
		{
			str += DataVFennozo13.inst.enemyDropItemInfo[a - 1] + ",";
		}

		return str;
	}
}
