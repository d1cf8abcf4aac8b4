// Stand-in for Odin Inspector's attributes: they only draw the inspector in the Unity editor, so here they do nothing.
using System;

namespace Sirenix.OdinInspector
{
	public enum InfoMessageType { Info }

	[AttributeUsage(AttributeTargets.Method)]
	public class ButtonAttribute : Attribute
	{
		public ButtonAttribute(string name) { }
	}

	[AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
	public class InfoBoxAttribute : Attribute
	{
		public InfoBoxAttribute(string message, InfoMessageType infoMessageType = InfoMessageType.Info, string visibleIf = null) { }
	}
}
