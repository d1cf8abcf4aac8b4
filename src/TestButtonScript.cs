/*
 * Forwards each Unity pointer event on this object to an optional callback, passing buttonId, and
 * logs every event.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class TestButtonScript : MonoBehaviour, IPointerClickHandler, IPointerDownHandler, IPointerEnterHandler, IPointerExitHandler, IPointerUpHandler
{
	
	/// <summary>
	/// Passed to every callback so that one handler can tell several buttons apart.
	/// </summary>
	public int buttonId;

	public delegate void exitFunc (int t);
	public delegate void enterFunc (int t);
	public delegate void downFunc (int t);
	public delegate void upFunc (int t);
	public delegate void clickFunc (int t);

	public exitFunc exit;
	public enterFunc enter;
	public downFunc down;
	public upFunc up;
	public clickFunc click;
	
	public void OnPointerEnter (PointerEventData e)
	{
		Debug.Log ("PointerEnter:" + e);
		
		// Callbacks left unassigned are skipped, so any subset of the events can be handled.
		if (enter != null) {
			enter (buttonId);
		}
	}
	
	public void OnPointerDown (PointerEventData e)
	{
		Debug.Log ("PointerDown:" + e);
		if (down != null) {
			down (buttonId);
		}
	}
	
	public void OnPointerUp (PointerEventData e)
	{
		Debug.Log ("PointerUp:" + e);
		
		if (up != null) {
			up (buttonId);
		}
	}
	
	public void OnPointerClick (PointerEventData e)
	{
		Debug.Log ("PointerClick:" + e);
		
		if (click != null) {
			click (buttonId);
		}
	}
	
	public void OnPointerExit (PointerEventData e)
	{
		Debug.Log ("PointerExit:" + e);
		
		if (exit != null) {
			exit (buttonId);
		}
	}
	
}
