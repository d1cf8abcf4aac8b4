/*
 * Runs the cloud backup and restore flow from the title screen, using a menu, timed checks and one
 * of three storage paths. The backup button first gets a time from GetTIME, corrects the stored
 * last-backup and last-restore times against it, and then shows a backup/restore choice. Each
 * choice checks its own cooldown against the two-element "cslt" array, shows the progress wall
 * through CloudSaveLoadViewMana, and after one second sends the data to the PHP, Google Play or
 * iOS path selected by php_android. A restore then goes through loadComp, which parses the payload
 * and shows a comparison before hukugensuru applies it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class CloudSaveLoadMana : MonoBehaviour
{
	/// <summary>
	/// The object starts inactive; selectBackup, selectHukugen and loadTestShowUI reactivate it
	/// before they use it, because Unity cannot start a coroutine on an inactive GameObject.
	/// </summary>
	private void Awake()
	{
		base.gameObject.SetActive(false);
	}

	/// <summary>
	/// Ignores the press while a popup is open, while the item handover data is not yet
	/// initialised, or while the progress wall from an earlier run is still showing. It then sets
	/// the path to 2 on iPhone and to 1 on every other platform, and waits for the callback that
	/// brings the fetched time.
	/// </summary>
	public void backupButtonON()
	{
		if (this.titlePopWindow.isActiveAndEnabled)
		{
			return;
		}
		if (!this.saveDataVFennozoMana.itemHikitugiInit)
		{
			return;
		}
		if (this.cloudSaveLoadViewMana.titleCommonBlackBackWall.gameObject.activeSelf)
		{
			return;
		}
		AudioMana.ok();
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			this.php_android = 2;
		}
		else
		{
			this.php_android = 1;
		}
		// Stays true until receiveBackupButtonON runs, so other code can see that the time request
		// is still pending.
		this.isGetTimeLoading = true;
		GetTIME.inst.StartFunc(new GetTIME.Func1(this.receiveBackupButtonON));
	}

	/// <summary>
	/// Called by GetTIME. A mode of 0 means no time was received and leads to a connection message.
	/// When GALBETIATime.CheckRightTime returns true for the device time and the received time, an
	/// error popup is shown instead of the menu.
	/// </summary>
	private void receiveBackupButtonON(int mode, double time)
	{
		this.isGetTimeLoading = false;
		if (mode == 0)
		{
			this.titlePopWindow.init(true, 400f);
			this.titlePopWindow.title(string.Empty);
			this.titlePopWindow.setumei(L.g("インターネットに接続して"));
			this.titlePopWindow.button(L.g("閉じる"), new UnityAction(this.titlePopWindow.closeButonON), true);
		}
		else if (GALBETIATime.CheckRightTime(GALBETIATime.getNowTime(), time))
		{
			this.titlePopWindow.init(true, 400f);
			this.titlePopWindow.title(string.Empty);
			this.titlePopWindow.setumei(L.g("端末の時刻が正しくない"));
			this.titlePopWindow.button(L.g("閉じる"), new UnityAction(this.titlePopWindow.closeButonON), true);
		}
		else
		{
			// Pulls any stored backup or restore time that is later than the received time back
			// down to it. For example, a stored backup time of 5000 with a received time of 4000
			// becomes 4000, so the cooldown is measured from no later than that time. The array is
			// saved only when something changed.
			double[] times = ES2Load.LoadDoubleArray(2, "cslt");
			int changed = 0;
			if (times[0] > time)
			{
				times[0] = time;
				changed = 1;
			}
			if (times[1] > time)
			{
				times[1] = time;
				changed = 1;
			}
			if (changed == 1)
			{
				ES2Load.Save(times, "cslt");
			}
			this.titlePopWindow.init(false, 180f);
			this.titlePopWindow.title(string.Empty);
			this.titlePopWindow.button(L.g("バックアップ"), new UnityAction(this.backupKakunin1), L.g("復元"), new UnityAction(this.hukugenKakunin1), false);
		}
	}

	/// <summary>
	/// Opens the same choice menu directly on the PHP path (0). It skips the time fetch and the
	/// wall check that backupButtonON does.
	/// </summary>
	public void backupButtonONPHP()
	{
		if (this.titlePopWindow.isActiveAndEnabled)
		{
			return;
		}
		if (!this.saveDataVFennozoMana.itemHikitugiInit)
		{
			return;
		}
		this.php_android = 0;
		this.titlePopWindow.init(false, 180f);
		this.titlePopWindow.title(string.Empty);
		this.titlePopWindow.button(L.g("バックアップ"), new UnityAction(this.backupKakunin1), L.g("復元"), new UnityAction(this.hukugenKakunin1), false);
	}

	/// <summary>
	/// Creates the Google Play saved-games helper on first use and reuses it after that.
	/// saveAndroid and loadAndroid do the same.
	/// </summary>
	public void loadTestShowUI()
	{
		base.gameObject.SetActive(true);
		if (this._GP_SavedGames_GALBETIA == null)
		{
			this._GP_SavedGames_GALBETIA = new GP_SavedGames_GALBETIA(this);
		}
		this._GP_SavedGames_GALBETIA.loadTestShowUI();
	}

	/// <summary>
	/// Same as backupButtonONPHP, but it selects the iOS path (2).
	/// </summary>
	public void backupButtonONIOS()
	{
		if (this.titlePopWindow.isActiveAndEnabled)
		{
			return;
		}
		if (!this.saveDataVFennozoMana.itemHikitugiInit)
		{
			return;
		}
		this.php_android = 2;
		this.titlePopWindow.init(false, 180f);
		this.titlePopWindow.title(string.Empty);
		this.titlePopWindow.button(L.g("バックアップ"), new UnityAction(this.backupKakunin1), L.g("復元"), new UnityAction(this.hukugenKakunin1), false);
	}

	/// <summary>
	/// Backups have a cooldown of 3000 time units after the time stored in times[0]. A stored 0
	/// means no backup has been recorded, and backup is then always allowed. For example, with a
	/// last backup at 1000, backup is allowed only once the current time is above 4000.
	/// </summary>
	private void backupKakunin1()
	{
		AudioMana.ok();
		double[] times = ES2Load.LoadDoubleArray(2, "cslt");
		Debug.Log("前回のバックアップ時間:" + times[0]);
		Debug.Log("現在の時間:" + GALBETIATime.getNowTime());
		double nextTime = times[0] + 3000.0;
		Debug.Log("バックアップ可能時間:" + nextTime);
		if (times[0] == 0.0 || GALBETIATime.getNowTime() > nextTime)
		{
			Debug.Log("バックアップ可能");
			this.titlePopWindow.init(true, 360f);
			this.titlePopWindow.title(L.g("バックアップ"));
			this.titlePopWindow.setumei(L.g("バックアップします。"));
			this.titlePopWindow.button(L.g("バックアップ"), new UnityAction(this.selectBackup), L.g("閉じる"), new UnityAction(this.titlePopWindow.closeButonON), true);
		}
		else
		{
			Debug.Log("バックアップ不可");
			this.titlePopWindow.init(true, 400f);
			this.titlePopWindow.title(L.g("バックアップ"));
			this.titlePopWindow.setumei(L.g("短時間に連続でバックアップできません。") + "\n" + L.g("しばらくお待ちください"));
			this.titlePopWindow.button(L.g("閉じる"), new UnityAction(this.titlePopWindow.closeButonON), true);
		}
	}

	/// <summary>
	/// Works like backupKakunin1 but uses times[1] and a longer cooldown of 18000. With a last
	/// restore at 1000, restore opens only after 19000.
	/// </summary>
	private void hukugenKakunin1()
	{
		AudioMana.ok();
		double[] times = ES2Load.LoadDoubleArray(2, "cslt");
		Debug.Log("前回の復元時間:" + times[1]);
		Debug.Log("現在の時間:" + GALBETIATime.getNowTime());
		double nextTime = times[1] + 18000.0;
		Debug.Log("復元可能時間:" + nextTime);
		if (times[1] == 0.0 || GALBETIATime.getNowTime() > nextTime)
		{
			Debug.Log("復元可能");
			// The extra height from L.LZ makes room for the four-line warning text.
			this.titlePopWindow.init(true, 440f + L.LZ(0f, 0f, 0f, 0f, 0f, 60f, 0f));
			this.titlePopWindow.title(L.g("復元"));
			this.titlePopWindow.setumei(string.Concat(new string[]
			{
				L.g("他の携帯でバックアップしたデータを復元"),
				"\n",
				L.g("現在の端末のデータは削"),
				"\n",
				L.g("必要な時以外は復元しな"),
				"\n",
				L.g("復元すると新ダン"),
				"\n"
			}));
			this.titlePopWindow.button(L.g("復元"), new UnityAction(this.selectHukugen), L.g("閉じる"), new UnityAction(this.titlePopWindow.closeButonON), true);
		}
		else
		{
			Debug.Log("復元不可");
			this.titlePopWindow.init(true, 400f);
			this.titlePopWindow.title(L.g("復元"));
			this.titlePopWindow.setumei(L.g("短時間に連続で復元できません。") + "\n" + L.g("しばらくお待ちください"));
			this.titlePopWindow.button(L.g("閉じる"), new UnityAction(this.titlePopWindow.closeButonON), true);
		}
	}

	/// <summary>
	/// Closes the menu, puts up the progress wall in backup mode (0), and starts the delayed
	/// dispatch.
	/// </summary>
	private void selectBackup()
	{
		base.gameObject.SetActive(true);
		this.titlePopWindow.closeButonON();
		this.cloudSaveLoadViewMana.startState(0);
		base.StartCoroutine(this.selectBackup2());
	}

	/// <summary>
	/// After a one-second wait, serialises the current data with dataStrSaveLoad.hozon and passes
	/// it to the path in php_android. Only one branch runs, because php_android holds a single
	/// value.
	/// </summary>
	private IEnumerator selectBackup2()
	{
		yield return new WaitForSeconds(1f);
		if (this.php_android == 0)
		{
			this.savePHP(this.dataStrSaveLoad.hozon());
		}
		if (this.php_android == 1)
		{
			this.saveAndroid(this.dataStrSaveLoad.hozon());
		}
		if (this.php_android == 2)
		{
			this.saveIOS(this.dataStrSaveLoad.hozon());
		}
		yield break;
	}

	/// <summary>
	/// The restore counterpart of selectBackup; it sets the wall to restore mode (1).
	/// </summary>
	private void selectHukugen()
	{
		base.gameObject.SetActive(true);
		this.titlePopWindow.closeButonON();
		this.cloudSaveLoadViewMana.startState(1);
		base.StartCoroutine(this.selectHukugen2());
	}

	/// <summary>
	/// Each load path ends in loadComp, except loadIOS, which has no body.
	/// </summary>
	private IEnumerator selectHukugen2()
	{
		yield return new WaitForSeconds(1f);
		if (this.php_android == 0)
		{
			this.loadPHP();
		}
		if (this.php_android == 1)
		{
			this.loadAndroid();
		}
		if (this.php_android == 2)
		{
			this.loadIOS();
		}
		yield break;
	}

	public void savePHP(string data)
	{
		this.savePHPC.saveFunc(2, 3.0, data);
	}

	public void loadPHP()
	{
		// The PHP load reports its result through loadComp, the same as the Android path.
		this.loadPHPC.loadFunc(2, 3.0, 4, new UnityAction<string>(this.loadComp));
	}

	public void saveAndroid(string data)
	{
		if (this._GP_SavedGames_GALBETIA == null)
		{
			this._GP_SavedGames_GALBETIA = new GP_SavedGames_GALBETIA(this);
		}
		this._GP_SavedGames_GALBETIA.playService_And_Save(data);
	}

	public void loadAndroid()
	{
		if (this._GP_SavedGames_GALBETIA == null)
		{
			this._GP_SavedGames_GALBETIA = new GP_SavedGames_GALBETIA(this);
		}
		this._GP_SavedGames_GALBETIA.playService_And_Load(new UnityAction<string>(this.loadComp));
	}

	public void saveIOS(string data)
	{
	}

	public void loadIOS()
	{
	}

	/// <summary>
	/// Converts the received payload with dataStrSaveLoad.kaitou and reads its summary fields. Any
	/// exception during this marks the data as broken, which leads to loadState(9). When the newest
	/// version found in the payload is higher than this build's version, loadState(20) is shown
	/// instead. Otherwise a popup compares the backup with the current device and offers to restore
	/// or cancel.
	/// </summary>
	private void loadComp(string data)
	{
		bool isBroken = false;
		bool needsUpdate = false;
		string message = string.Empty;
		try
		{
			Debug.Log("-----------------------データ文字列を解凍1-----------------------");
			Debug.Log(data);
			Debug.Log("-----------------------データ文字列を解凍2-----------------------");
			data = this.dataStrSaveLoad.kaitou(data);
			Debug.Log(data);
			Debug.Log("----------------------------------------------------------------------------------");
			// Kept so that hukugensuru can apply exactly this converted payload if the user
			// confirms.
			this.data = data;
			int[] itemIDs = this.dataStrSaveLoad.getIntA(data, "itemID");
			int itemCount = 0;
			// Only non-negative item IDs are counted. For example, IDs {5, -1, 3} give a count of
			// 2.
			for (int i = 0; i < itemIDs.Length; i++)
			{
				if (itemIDs[i] >= 0)
				{
					itemCount++;
				}
			}
			// The payload must hold at least six play-time entries and two best-floor entries;
			// indexing past the end throws and lands in the broken-data branch. The shown play
			// time is entry 4 plus entry 5, and the best floor is the larger of the first two
			// entries.
			double[] playTimes = this.dataStrSaveLoad.getDoubleA(data, "pto", 0);
			int[] bestFloors = this.dataStrSaveLoad.getIntA(data, "bfo");
			int bestFloor = bestFloors[0];
			if (bestFloors[1] > bestFloor)
			{
				bestFloor = bestFloors[1];
			}
			int dataLength = this.dataStrSaveLoad.getInt(data, "dataL");
			string backupTime = this.dataStrSaveLoad.getStr(data, "BackUpTime");
			double playTime = playTimes[4] + playTimes[5];
			string versionString = this.dataStrSaveLoad.getStr(data, "varStr");
			List<string> versions = VerasionMana.inst.getList(versionString);
			string newestVersion = string.Empty;
			int newestVersionInt = 0;
			// Removes the dots before comparing, so "1.2.3" becomes 123. A version string that is
			// not numeric makes int.Parse throw, which counts as broken data.
			for (int j = 0; j < versions.Count; j++)
			{
				int versionInt = int.Parse(versions[j].Replace(".", string.Empty));
				if (newestVersionInt < versionInt)
				{
					newestVersionInt = versionInt;
					newestVersion = versions[j];
				}
			}
			if (newestVersionInt > VerasionMana.currentVarInt)
			{
				needsUpdate = true;
			}
			else
			{
				int currentItemCount = 0;
				for (int k = 0; k < DataVFennozo73.inst.itemID.Length; k++)
				{
					if (DataVFennozo73.inst.itemID[k] >= 0)
					{
						currentItemCount++;
					}
				}
				message = message + L.g("他の携帯でバックアップしたデータを復元") + "\n" + L.g("現在の端末のデータは削") + "\n" + L.g("必要な時以外は復元しな") + "\n" + L.g("復元すると新ダン") + "\n";
				message += "\n";
				string separator = " : ";
				string newLine = "\n";
				message = string.Concat(new string[]
				{
					message,
					"--- ",
					L.g("保存したバックアップ"),
					" ---",
					newLine
				});
				message = message + L.g("日時") + separator + backupTime + newLine;
				message = message + L.g("ゲームのバージョン") + separator + newestVersion + newLine;
				message = message + L.g("装備アイテム") + separator + itemCount + newLine;
				message = message + L.g("プレイ時間") + separator + GALBETIATime.timeStringFromSec((int)playTime) + newLine;
				message = message + L.g("最上階") + separator + bestFloor + newLine;
				message += "\n";
				message += "\n";
				message = string.Concat(new string[]
				{
					message,
					"--- ",
					L.g("現在の端末"),
					" ---",
					newLine
				});
				message = message + L.g("ゲームのバージョン") + separator + VerasionMana.currentVar + newLine;
				message = message + L.g("装備アイテム") + separator + currentItemCount + newLine;
				message = message + L.g("プレイ時間") + separator + GALBETIATime.timeStringFromSec((int)(DataVFennozo81Wrapper.playTime + DataVFennozo81Wrapper.playTimeSum)) + newLine;
				message = message + L.g("最上階") + separator + DataVFennozo81Wrapper.bestFloorOrBestFloorSum + newLine;
			}
		}
		catch
		{
			isBroken = true;
		}
		// The update check comes first, so a newer backup is never reported as broken.
		if (needsUpdate)
		{
			this.cloudSaveLoadViewMana.loadState(20);
		}
		else if (!isBroken)
		{
			this.titlePopWindow.init(true, 620f, 700f + L.LZ(0f, 0f, 0f, 0f, 0f, 60f, 0f), false);
			// Cancelling goes to state 33, which closes the wall without recording a restore time.
			this.titlePopWindow.button(L.g("復元する"), new UnityAction(this.hukugensuru), L.g("復元しない"), delegate()
			{
				this.cloudSaveLoadViewMana.loadState(33);
			}, true);
			this.titlePopWindow.setumei("<size=23>" + message + "</size>");
		}
		else
		{
			this.cloudSaveLoadViewMana.loadState(9);
		}
	}

	/// <summary>
	/// Shows the success popup first and then applies the stored payload. After that it resets,
	/// reruns the data processing and saves each data store. Closing the popup calls loadState(3),
	/// which records the restore time in times[1].
	/// </summary>
	private void hukugensuru()
	{
		this.titlePopWindow.init(true, 400f, false);
		this.titlePopWindow.button(L.g("閉じる"), new UnityAction(delegate()
		{
			this.cloudSaveLoadViewMana.loadState(3);
		}), true);
		this.titlePopWindow.setumei(L.g("復元に成功"));
		this.dataStrSaveLoad.hukugen(this.data);
		this.saveDataVFennozoMana.kyouseiDataReset();
		VerasionMana.inst.dataSyori();
		DataVFennozo13.inst.dataSyori();
		this.mainParameMana.dataSyori();
		DataVFennozo7.inst.FastSaveIFDelayTime();
		DataVFennozo13.inst.FastSaveIFDelayTime();
		DataVFennozo73.inst.FastSaveIFDelayTime();
		DataVFennozo81.inst.FastSave_IFDelayTime();
		Debug.Log("---------------------------------------OutPut3-----------------------------------------");
		OutPutData.OutPut();
		Debug.Log("--------------------------------------------------------------------------------");
	}

	/// <summary>
	/// Created lazily by loadTestShowUI, saveAndroid or loadAndroid.
	/// </summary>
	private GP_SavedGames_GALBETIA _GP_SavedGames_GALBETIA;

	public SaveDataVFennozoMana saveDataVFennozoMana;

	public TitlePopWindow titlePopWindow;

	public DataStrSaveLoad dataStrSaveLoad;

	/// <summary>
	/// Selects the storage path: 0 PHP, 1 Google Play, 2 iOS.
	/// </summary>
	private int php_android;

	public bool isGetTimeLoading;

	public SavePHP savePHPC;

	public LoadPHP loadPHPC;

	public MainParameMana mainParameMana;

	public CloudSaveLoadViewMana cloudSaveLoadViewMana;

	/// <summary>
	/// The converted payload from the last loadComp call that got past kaitou.
	/// </summary>
	private string data;
}
