/*
 * Runs a one- or two-button prompt. A setStart overload fills the texts, stores the yes callback
 * and shows the window: the three-argument form hides the no button and the four-argument form
 * shows it. The button handlers return true only when they have hidden the window.
 */
using UnityEngine;
using UnityEngine.UI;

public class MassageWindow : MonoBehaviour
{
	public delegate void yesFunc();

	public GameObject noButtonObj;

	public Text noText;

	public Text setumeiText;

	public Text yesText;

	public yesFunc yes;

	public void setStart(string setimeiStr, string yesStr, yesFunc yes)
	{
		setumeiText.text = setimeiStr;
		yesText.text = yesStr;
		this.yes = yes;
		base.gameObject.SetActive(value: true);
		noButtonObj.SetActive(value: false);
	}

	public void setStart(string setimeiStr, string yesStr, string npStr, yesFunc yes)
	{
		setumeiText.text = setimeiStr;
		yesText.text = yesStr;
		noText.text = npStr;
		this.yes = yes;
		base.gameObject.SetActive(value: true);
		noButtonObj.SetActive(value: true);
	}

	/// <summary>
	/// When a callback is stored, it runs and the window stays open, so the callback must close it
	/// itself. Only a null callback makes this method hide the window and return true.
	/// </summary>
	public bool onYesFunc()
	{
		if (yes != null)
		{
			yes();
			return false;
		}
		base.gameObject.SetActive(value: false);
		return true;
	}

	public bool onNoFunc()
	{
		base.gameObject.SetActive(value: false);
		return true;
	}
}
