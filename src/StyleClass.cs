/*
 * Wraps a GUIStyle with font size 14 for immediate-mode GUI drawing.
 */
using UnityEngine;

public class StyleClass {

	public GUIStyle style;

	public StyleClass()
	{
		style = new GUIStyle();
		style.fontSize = 14;
	}
	public GUIStyle GuiStyle()
	{
		return style;
	}
}
