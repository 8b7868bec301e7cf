namespace cytaVio.UI.Utility.Extensions {
	/// <summary>
	/// Registers and removes a control's message handlers under the message name that
	/// RaiseMessage uses.
	/// </summary>
	public static class FrameworkControlExtensions
	{
		public static void AddMessageHandler( this FrameworkControl control, string messageName, FrameworkMessageHandler handler )
		{
			control.MessageHandlers.TryGetValue( messageName, out var handlers );
			control.MessageHandlers[ messageName ] = handlers + handler;
		}

		public static void RemoveMessageHandler( this FrameworkControl control, string messageName, FrameworkMessageHandler handler )
		{
			control.MessageHandlers.TryGetValue( messageName, out var handlers );
			control.MessageHandlers[ messageName ] = handlers - handler;
		}
	}
}
