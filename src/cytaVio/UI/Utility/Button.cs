/*
 * A clickable control made of a "Button" model and a label text block, both added as children in
 * the constructor. The public Text is copied to the label on each Update, so a change shows after
 * the next update. Pointer enter and exit switch the model's visual state to "Hover" and back. A
 * pointer activation raises the ButtonActivated message that the Activated event subscribes to.
 */
using UnityEngine;


using cytaVio.UI.Utility;
using cytaVio.UI.Utility.Extensions;

namespace cytaVio.UI.Utility {
	public class Button : FrameworkControl
	{
		// -------------------------------------------------------------------------
		// - Constants
		// -------------------------------------------------------------------------

		// Messages

		public const string MessageButtonActivated = "ButtonActivated";

		// -------------------------------------------------------------------------
		// - Public
		// -------------------------------------------------------------------------

		// Methods

		public Button()
		{
			this.Text = string.Empty;

			_buttonModel = new Model();
			_buttonModel.VisualizationClass = "Button";

			this.AddChild( _buttonModel );

			_labelTextBlock = new TextBlock();

			this.AddChild( _labelTextBlock );
		}

		// Members

		public string Text;

		// Events

		public event FrameworkMessageHandler Activated
		{
			// Activated has no backing delegate: handlers are stored as message handlers under
			// MessageButtonActivated and run when that message is raised.
			add		{ this.AddMessageHandler( Button.MessageButtonActivated, 		value ); }
			remove	{ this.RemoveMessageHandler( Button.MessageButtonActivated,		value ); }
		}

		// Methods

		public override void Update()
		{
			base.Update();

			_labelTextBlock.Text = this.Text;
		}

		public override void NotifyPointerActivated( PointerMessage pointerMessage )
		{
			RaiseMessage( Button.MessageButtonActivated, null );
		}
		
		public override void NotifyPointerEntered( PointerMessage message )
		{
			_buttonModel.VisualizationState = "Hover";
		}

		public override void NotifyPointerExited( PointerMessage message )
		{
			_buttonModel.VisualizationState = null;
		}

		// -------------------------------------------------------------------------
		// - Private
		// -------------------------------------------------------------------------

		// Members

		private Model		_buttonModel		= null;
		private TextBlock	_labelTextBlock 	= null;
	}
}
