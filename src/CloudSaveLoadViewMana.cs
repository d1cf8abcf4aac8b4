/*
 * Shows the progress wall and the result popups for the cloud backup and restore flow. startState
 * raises the wall and sets textType, and Update then animates a dot suffix on its label. The save,
 * load and login state methods are called with numeric codes and turn them into popups or log
 * output. On success, saveState and loadState record the backup or restore time in the "cslt"
 * array. backWallEnd closes the popup, lowers the wall and stops the animation.
 */
using UnityEngine;
using UnityEngine.Events;

public class CloudSaveLoadViewMana : MonoBehaviour
{
	/// <summary>
	/// Does nothing while textType is 0. Otherwise every 0.3 seconds it moves through four frames:
	/// two dots, three dots, blank, one dot. A full cycle takes about 1.2 seconds.
	/// </summary>
	private void Update()
	{
		if (this.textType != 0)
		{
			this.textAnimeTime += Time.deltaTime;
			if (this.textAnimeTime > 0.3f)
			{
				this.textAnimeTime = 0f;
				this.textAnimeNum += 1f;
				if (this.textAnimeNum >= 4f)
				{
					this.textAnimeNum = 0f;
				}
				string label = string.Empty;
				if (this.textType == 1)
				{
					label += L.g("バックアップ中");
				}
				else
				{
					label += L.g("復元中");
				}
				if (this.textAnimeNum == 0f)
				{
					label += ".  ";
				}
				else if (this.textAnimeNum == 1f)
				{
					label += ".. ";
				}
				else if (this.textAnimeNum == 2f)
				{
					label += "...";
				}
				else if (this.textAnimeNum == 3f)
				{
					label += "   ";
				}
				this.titleCommonBlackBackWall.text.text = label;
			}
		}
	}

	/// <summary>
	/// Mode 0 selects backup text and mode 1 selects restore text. Any other value shows the wall
	/// but leaves textType and the label as they were.
	/// </summary>
	public void startState(int state)
	{
		this.titleCommonBlackBackWall.ON(true);
		if (state == 0)
		{
			this.textType = 1;
			this.titleCommonBlackBackWall.text.text = L.g("バックアップ中");
		}
		else if (state == 1)
		{
			this.textType = 2;
			this.titleCommonBlackBackWall.text.text = L.g("復元中");
		}
	}

	/// <summary>
	/// Codes -1, 0 and 3 are only logged; code 4 shows a sign-in failure popup. Any other code does
	/// nothing.
	/// </summary>
	public void loginState(int state, string error = "")
	{
		if (state == -1)
		{
			Debug.Log("loginState:num=-1:" + error);
		}
		else if (state == 0)
		{
			Debug.Log("loginState:ログイン開始");
		}
		else if (state == 3)
		{
			Debug.Log("loginState:ログイン成功");
		}
		else if (state == 4)
		{
			Debug.Log("loginState:ログイン失敗");
			this.titlePopWindow.init(true, 400f, false);
			this.titlePopWindow.button(L.g("閉じる"), new UnityAction(this.backWallEnd), true);
			this.titlePopWindow.setumei("Google Play:" + L.g("サインイン失敗"));
		}
	}

	/// <summary>
	/// Code 3 stores the current time in times[0], which is what the backup cooldown is measured
	/// from. Code 4 is a general failure and code 44 a connection failure. Each popup's close
	/// button calls backWallEnd.
	/// </summary>
	public void saveState(int state)
	{
		if (state == -1)
		{
		}
		else if (state == 0)
		{
			Debug.Log("saveState:Save処理開始");
		}
		else if (state == 3)
		{
			Debug.Log("saveState:Save成功");
			this.titlePopWindow.init(true, 400f, false);
			this.titlePopWindow.button(L.g("閉じる"), new UnityAction(this.backWallEnd), true);
			this.titlePopWindow.setumei(L.g("バックアップが完了しました。"));
			double[] times = ES2Load.LoadDoubleArray(2, "cslt");
			times[0] = GALBETIATime.getNowTime();
			ES2Load.Save(times, "cslt");
		}
		else if (state == 4)
		{
			Debug.Log("saveState:Save失敗");
			this.titlePopWindow.init(true, 400f, false);
			this.titlePopWindow.button(L.g("閉じる"), new UnityAction(this.backWallEnd), true);
			if (Application.platform == RuntimePlatform.IPhonePlayer)
			{
				this.titlePopWindow.setumei(L.g("バックアップが失敗しました。\niCloud:Error"));
			}
			else
			{
				this.titlePopWindow.setumei(L.g("バックアップが失敗しました。"));
			}
		}
		else if (state == 44)
		{
			Debug.Log("saveState:Save失敗");
			this.titlePopWindow.init(true, 400f, false);
			this.titlePopWindow.button(L.g("閉じる"), new UnityAction(this.backWallEnd), true);
			this.titlePopWindow.setumei(L.g("バックアップが失敗しました。") + "\n" + L.g("インターネットに接続して"));
		}
	}

	/// <summary>
	/// Code 3 ends the wall and stores the restore time in times[1]. Code 33 ends it without
	/// storing a time. Codes 4, 44, 6, 9 and 20 show failure, connection, no-data, broken-data and
	/// update-needed popups.
	/// </summary>
	public void loadState(int state)
	{
		if (state == -1)
		{
		}
		else if (state == 0)
		{
			Debug.Log("loadState:Load処理開始");
		}
		else if (state == 3)
		{
			Debug.Log("loadState:Load成功");
			// Unlike the other success codes, this one shows no popup, because hukugensuru already
			// showed the success message.
			this.backWallEnd();
			double[] times = ES2Load.LoadDoubleArray(2, "cslt");
			times[1] = GALBETIATime.getNowTime();
			ES2Load.Save(times, "cslt");
		}
		else if (state == 33)
		{
			Debug.Log("loadState:Load成功後に復元中止");
			this.backWallEnd();
		}
		else if (state == 4)
		{
			Debug.Log("loadState:Load失敗");
			this.titlePopWindow.init(true, 400f, false);
			this.titlePopWindow.button(L.g("閉じる"), new UnityAction(this.backWallEnd), true);
			if (Application.platform == RuntimePlatform.IPhonePlayer)
			{
				this.titlePopWindow.setumei(L.g("復元に失敗。\niCloud:Error"));
			}
			else
			{
				this.titlePopWindow.setumei(L.g("復元に失敗"));
			}
		}
		else if (state == 44)
		{
			Debug.Log("loadState:Load失敗");
			this.titlePopWindow.init(true, 400f, false);
			this.titlePopWindow.button(L.g("閉じる"), new UnityAction(this.backWallEnd), true);
			this.titlePopWindow.setumei(L.g("復元に失敗") + "\n" + L.g("インターネットに接続して"));
		}
		else if (state == 6)
		{
			Debug.Log("loadState:データなし");
			this.titlePopWindow.init(true, 400f, false);
			this.titlePopWindow.button(L.g("閉じる"), new UnityAction(this.backWallEnd), true);
			if (Application.platform == RuntimePlatform.IPhonePlayer)
			{
				this.titlePopWindow.setumei(L.g("バックアップデータがありません。\niCloud:Error"));
			}
			else
			{
				this.titlePopWindow.setumei(L.g("バックアップデータがありません。"));
			}
		}
		else if (state == 9)
		{
			Debug.Log("loadState:データが壊れている");
			this.titlePopWindow.init(true, 400f, false);
			this.titlePopWindow.button(L.g("閉じる"), new UnityAction(this.backWallEnd), true);
			this.titlePopWindow.setumei(L.g("データが壊れています。") + "\n" + L.g("もう一度バックアップしてください。"));
		}
		else if (state == 20)
		{
			this.titlePopWindow.init(true, 400f, false);
			this.titlePopWindow.button(L.g("閉じる"), new UnityAction(this.backWallEnd), true);
			this.titlePopWindow.setumei(L.g("アプデして"));
		}
	}

	/// <summary>
	/// Resetting textType to 0 stops the label animation in Update.
	/// </summary>
	private void backWallEnd()
	{
		this.titlePopWindow.closeButonON();
		this.titleCommonBlackBackWall.OFF();
		this.textType = 0;
	}

	public TitlePopWindow titlePopWindow;

	public TitleCommonBlackBackWall titleCommonBlackBackWall;

	/// <summary>
	/// 0 means idle, 1 backup and 2 restore.
	/// </summary>
	private int textType;

	private float textAnimeTime;

	/// <summary>
	/// Holds whole numbers from 0 to 3 only, so the exact float comparisons in Update are reliable.
	/// </summary>
	private float textAnimeNum;
}
