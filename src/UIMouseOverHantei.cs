/*
 * Keeps the rect of the last enabled instance in a static field and tests whether a position falls
 * within it.
 */
using UnityEngine;

public class UIMouseOverHantei : MonoBehaviour
{
	
	public RectTransform rt;

	public static RectTransform strt;


	public static UIMouseOverHantei instant;

	private void OnEnable ()
	{

		instant = this;
		strt = rt;
	}

	private void OnDisable ()
	{
		// Only the current instance clears the reference, and strt keeps the old rect.
		if (instant == this) {
			instant = null;
		}
	}

	public static bool IsMouseOver (Vector3 mPos)
	{
		if (instant == null) {
			return false;
		}
		
		mPos -= strt.position;
		Vector3 size = strt.sizeDelta;
	
		size.x *= strt.lossyScale.x;
		size.y *= strt.lossyScale.y;
		size.z *= strt.lossyScale.z;
		
		// The area counted runs from the rect's position up to its scaled size in positive x and
		// y.
		if (mPos.x >= 0 && mPos.y >= 0 && mPos.x <= size.x && mPos.y <= size.y) {
			return true;
		}
		return false;
	}

}
