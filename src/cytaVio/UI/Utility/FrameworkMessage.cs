using UnityEngine;

namespace cytaVio.UI.Utility {
	/// <summary>
	/// A named message that a control raises, with optional data.
	/// </summary>
	public class FrameworkMessage
	{
		public FrameworkControl Sender;
		public string Name;
		public object Data;
	}

	/// <summary>
	/// A pointer notification; PositionLocal is the pointer in the receiving control's space.
	/// </summary>
	public class PointerMessage : FrameworkMessage
	{
		public Vector3 PositionLocal;
	}

	public delegate void FrameworkMessageHandler( FrameworkMessage message );
}
