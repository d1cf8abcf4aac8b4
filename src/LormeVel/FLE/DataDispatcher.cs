using UnityEngine;

namespace LormeVel.FLE
{
	/// <summary>
	/// The event data a handler receives.
	/// </summary>
	public class CEvent
	{
	}
	/// <summary>
	/// Handler that receives a CEvent.
	/// </summary>
	public delegate void DataEventHandlerFunction(CEvent e);
	/// <summary>
	/// Handler that takes no event data.
	/// </summary>
	public delegate void EventHandlerFunction();
}
