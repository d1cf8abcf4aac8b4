using UnityEngine;

namespace LormeVel.FLE
{
	/// <summary>
	/// Handler that receives a CEvent.
	/// </summary>
	public delegate void DataEventHandlerFunction(CEvent e);
	/// <summary>
	/// Handler that takes no event data.
	/// </summary>
	public delegate void EventHandlerFunction();
}
