/*
 * Switches one soldier list row between an on look and an off look by recoloring its background,
 * icons and gauge. It also enables or disables the row's button and range image. on and off only
 * recolor when the state actually changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoldierListContent_OnOff : MonoBehaviour
{
	
	public Button button;
	public Image contentIm;
	public Image nameBack;
	public Image gauge;
	public Image gaugeBack;
	public Image onoffIm;
	public Image batuIm;
	public Image haniScrIm;

	private static readonly Color contentColor = new Color (0.407843f, 0.454902f, 0.529412f);
	private static readonly Color contentColor_off = new Color (0.3f, 0.32f, 0.38f);
	
	private static readonly Color gaugeColor = new Color (0.4862745f, 0.80784315f, 1f);
	private static readonly Color gaugeBackColor = new Color (0.12549019f, 0.27058825f, 0.6901961f);
	
	private static readonly Color gaugeColor_off = new Color (0.82f, 0.48f, 0.65f);
	private static readonly Color gaugeBackColor_off = new Color (0.45f, 0.2f, 0.15f);

	/// <summary>
	/// -1 matches neither state, so the first call to on or off always applies its colors.
	/// </summary>
	private int zyoutai = -1;
	
	public void on ()
	{
		if (zyoutai != 1) {
			zyoutai = 1;
		} else {
			return;
		}

		contentIm.color = contentColor;
		// Color is a struct copied from onoffIm, so both icons keep onoffIm's alpha while only r,
		// g and b are overwritten.
		Color col = onoffIm.color;
		col.r = col.g = col.b = 0.8f;
		onoffIm.color = col;
		col.r = col.g = col.b = 0.1f;
		batuIm.color = col;
		gauge.color = gaugeColor;
		gaugeBack.color = gaugeBackColor;
		
	}
	
	public void off ()
	{
		if (zyoutai != 0) {
			zyoutai = 0;
		} else {
			return;
		}

		contentIm.color = contentColor_off;
		Color col = onoffIm.color;
		col.r = col.g = col.b = 1f;
		onoffIm.color = col;
		batuIm.color = col;
		
		gauge.color = gaugeColor_off;
		gaugeBack.color = gaugeBackColor_off;
		
	}
	
	public void activeFlase ()
	{
		haniScrIm.enabled = false;
		button.interactable = false;
	}
	
	public void activeTrue ()
	{
		haniScrIm.enabled = true;
		button.interactable = true;
	}
	
}
