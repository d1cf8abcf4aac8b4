/*
 * Decides whether touch input should reach the menu, the game field or a skill button, and exposes
 * these checks through the static inst set in Awake. IsMenuTouch and IsGameTouch each return false
 * as soon as one of their blocking conditions holds, and true only if none does. IsGameTouch also
 * honours a caller-maintained set of extra blocking objects. The skill-button state is a single
 * flag driven by EventTrigger entries that Awake installs on every listed button.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class MainTuchCheck : MonoBehaviour
{
	public GameObject optionWindow;

	public GameObject uiWallBackObj;

	public GameObject kakinLoadBackObj;

	public KuesutoMana kuestMana;

	/// <summary>
	/// Assigned in Awake, so callers that read it before this component wakes get null.
	/// </summary>
	public static MainTuchCheck inst;

	[SerializeField]
	private List<EventTrigger> skillButtonList;

	private bool isEnterSkillButton;

	/// <summary>
	/// Objects that block game touches while active. Because it is a HashSet, adding an object
	/// twice has no effect, and one Remove call takes it out.
	/// </summary>
	private HashSet<GameObject> otherList = new HashSet<GameObject>();

	public void AddNotTouchObj(GameObject notTouchObj)
	{
		otherList.Add(notTouchObj);
	}

	public void RemoveNotTouchObj(GameObject notTouchObj)
	{
		otherList.Remove(notTouchObj);
	}

	private void Awake()
	{
		inst = this;
		// Each of the three entries is created once and shared by every skill button, so all
		// buttons drive the same isEnterSkillButton flag.
		EventTrigger.Entry enterEntry = new EventTrigger.Entry();
		enterEntry.eventID = EventTriggerType.PointerEnter;
		enterEntry.callback.AddListener(delegate(BaseEventData x)
		{
			EnterSkillButton();
		});
		EventTrigger.Entry exitEntry = new EventTrigger.Entry();
		exitEntry.eventID = EventTriggerType.PointerExit;
		exitEntry.callback.AddListener(delegate(BaseEventData x)
		{
			ExitSkillButton();
		});
		EventTrigger.Entry upEntry = new EventTrigger.Entry();
		// PointerUp also clears the flag, so releasing on a button ends the state even when no
		// PointerExit arrives.
		upEntry.eventID = EventTriggerType.PointerUp;
		upEntry.callback.AddListener(delegate(BaseEventData x)
		{
			ExitSkillButton();
		});
		for (int i = 0; i < skillButtonList.Count; i++)
		{
			// Clearing first drops any triggers set in the inspector, which leaves exactly these
			// three entries on each button.
			skillButtonList[i].triggers.Clear();
			skillButtonList[i].triggers.Add(enterEntry);
			skillButtonList[i].triggers.Add(exitEntry);
			skillButtonList[i].triggers.Add(upEntry);
		}
		isEnterSkillButton = false;
	}

	public bool IsMenuTouch()
	{
		if (!MainGame.inst.gameStartOn)
		{
			return false;
		}
		if (MainGame.inst.windowUIMana.optionMana.optionBack.activeInHierarchy)
		{
			return false;
		}
		if (OverloadWindowMana.inst.IsActiveComPopWindow())
		{
			return false;
		}
		if (MainGame.inst.windowUIMana.wallBackObj.activeInHierarchy)
		{
			return false;
		}
		if (MainGame.inst.kuestMana.kuestuStartMati)
		{
			return false;
		}
		if (LoadBackCanvas.inst.gameObject.activeInHierarchy)
		{
			return false;
		}
		return true;
	}

	public bool IsGameTouch()
	{
		// Skips null entries and blocks on the first entry that is active in the hierarchy. Once
		// no entry is active, the whole set is emptied, so an object registered while inactive is
		// forgotten on the next call.
		if (otherList.Count != 0)
		{
			foreach (GameObject other in otherList)
			{
				if (other != null && other.activeInHierarchy)
				{
					return false;
				}
			}
			otherList.Clear();
		}
		if (OverloadWindowMana.inst.IsActiveComPopWindow())
		{
			return false;
		}
		// Game touch needs all five conditions to be clear. These are read from this component's
		// own references, while IsMenuTouch reads them through MainGame.inst and LoadBackCanvas.
		if (!optionWindow.activeInHierarchy && !uiWallBackObj.activeInHierarchy && !kuestMana.kuestuStartMati && !kakinLoadBackObj.activeInHierarchy && !AllLoadingScreen.inst.isON)
		{
			return true;
		}
		return false;
	}

	public bool IsSkillButtonTouch()
	{
		return isEnterSkillButton;
	}

	private void EnterSkillButton()
	{
		isEnterSkillButton = true;
	}

	private void ExitSkillButton()
	{
		isEnterSkillButton = false;
	}
}
