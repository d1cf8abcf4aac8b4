/*
 * A two-button dialog: openWindow fills in the texts and stores the callbacks, then shows the
 * window, and each button hides it before running its callback.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using DG.Tweening;

public class Select2Window : MonoBehaviour
{
	/// <summary>
	/// Set only by awakeInit, so it stays null until that runs.
	/// </summary>
	static public Select2Window inst;
	UnityAction func1;
	UnityAction func2;

	public Text titleText;
	public Text setumeiText;
	public ButtonW button1;
	public ButtonW button2;

	public void awakeInit()
	{
		inst = this;
	}

	public void openWindow(string title,string setumei,string button1Str,string button2Str,UnityAction func1,UnityAction func2=null)
	{
		this.func1=func1;
		this.func2=func2;
		
		titleText.text=title;
		setumeiText.text=setumei;
		button1.buttonText.text=button1Str;
		button2.buttonText.text=button2Str;

		// Button1 is reset to clickable on each open.
		button1.image.setColorA(1f);
		button1.interactable=true;

		gameObject.SetActive(true);
	}

	public void BUTTON_1()
	{
		// Hiding first lets the callback reopen this window with new contents.
		gameObject.SetActive(false);
		func1?.Invoke();
	}

	public void BUTTON_2()
	{
		gameObject.SetActive(false);
		func2?.Invoke();
	}
}
