/*
 * Shares a screenshot and a store-link message through the SocialWorker chooser. AllShare hands
 * the chooser call to SSFunc, which runs it at once when ss.png exists in persistent data.
 * Otherwise SSFunc first runs SSFuncIE, which hides optionBackObjList, captures and saves the
 * screen, then restores the objects. OnResult retries with text only on error.
 */
using SWorker;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class GALBETIASnsMana : MonoBehaviour
{
	public static readonly string _androidID = "com.example.tower";

	public static readonly string _iosID = "YOUR_IOS_APP_ID";

	public List<GameObject> optionBackObjList;

	public OptionBackEnable optionBackEnable;

	string urlAndroid = "https://share.example/android";
	string urliOS = "https://share.example/ios";
	string urliOSFull = "https://apps.example/app/idYOUR_IOS_APP_ID?mt=8";

	string fileName = "ss.png";

	string GetImagePath()
	{
		return Application.persistentDataPath + "/" + fileName;
	}

	string GetMessage()
	{
		// The current platform's link comes last, so an Android build lists [iPhone] first.
		string message = "\n" + L.g("勇者の塔") + "\n";

		if (Application.platform == RuntimePlatform.Android)
		{
			message += "[iPhone]\n" + urliOS + "\n";
			message += "[Android]\n" + urlAndroid;
		}
		else
		{
			message += "[Android]\n" + urlAndroid + "\n";
			message += "[iPhone]\n" + urliOS;
		}

		return message;
	}
	public void AllShare()
	{
		SSFunc(
			delegate ()
			{
				string message = GetMessage();
				string imagePath = GetImagePath();

				SocialWorker.CreateChooser(message, imagePath, OnResult);
			}
			);
	}

	public void OnResult(SocialWorkerResult res)
	{
		switch (res)
		{
			case SocialWorkerResult.Success:
				break;
			case SocialWorkerResult.NotAvailable:
				break;
			// The retry uses an empty image path and a null callback, so a second failure cannot
			// loop back here.
			case SocialWorkerResult.Error:
				//メッセージのみ転送
				string message = GetMessage();
			SocialWorker.CreateChooser(
				message,
				string.Empty,
				null
				);
				break;
		}
	}
	void SSFunc(UnityAction compFunc)
	{
		string imagePath = GetImagePath();

		// An existing ss.png is reused, so later shares do not take a fresh screenshot.
		if(!System.IO.File.Exists(imagePath))
		{
			StartCoroutine(SSFuncIE(compFunc));
		}
		else
		{
			compFunc.Invoke();
		}
	}

	IEnumerator SSFuncIE(UnityAction compFunc)
	{
		string imagePath = GetImagePath();

		//ボタンを非表示(スクショのため)
		for (int i = 0; i < optionBackObjList.Count; i++)
		{
			optionBackObjList[i].SetActive(false);
		}

		//スクリーンショット
		yield return new WaitForEndOfFrame();

		// A width of 1600 gives s = 2, and with a zero offset s100 = 208. Since ReadPixels starts
		// at the bottom-left, the top 208 rows are left out.
		float s = Screen.width / 800.0f;
		int s100 = (int)((104.0f + MainGame.inst.mainGameUIC.tMBUIRTposZureY)* s);

		Texture2D texture = new Texture2D(Screen.width, Screen.height- s100, TextureFormat.RGB24, false);
		texture.ReadPixels(new Rect(0, 0, Screen.width, Screen.height- s100), 0, 0, false);
		texture.Apply(false);
		System.IO.File.WriteAllBytes(imagePath, texture.EncodeToPNG());

		//ボタンを戻す
		for (int i = 0; i < optionBackObjList.Count; i++)
		{
			optionBackObjList[i].SetActive(true);
		}

		yield return new WaitForEndOfFrame();

		compFunc.Invoke();
	}
}
