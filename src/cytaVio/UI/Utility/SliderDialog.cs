/*
 * Groups sliders in a window and, when WaitsForApply is on, adds Apply and Cancel buttons. The
 * flag is pushed to every slider, so each slider holds back its SliderMoved message until Apply
 * calls FlushEvents on it. Cancel instead clears the held moves with DiscardEvents and raises
 * SliderDialogCloseRequested for the owner to handle. Sliders and buttons are parented to the
 * inner window, not to the dialog itself.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

using cytaVio.UI.Utility;
using cytaVio.UI.Utility.Extensions;

using Slider = cytaVio.UI.Utility.Slider;

namespace cytaVio.UI.Utility {
	public class SliderDialog : FrameworkControl
	{
		// -------------------------------------------------------------------------
		// - Constants
		// -------------------------------------------------------------------------

		// Messages

		public const string MessageSliderDialogCloseRequested = "SliderDialogCloseRequested";

		// -------------------------------------------------------------------------
		// - Public
		// -------------------------------------------------------------------------

		// Methods

		public SliderDialog()
		{
			// Sliders.

			_sliders = new List<Slider>();

			// Window.

			_window = new Window();
			_window.Parent = this;
		}

		// Messages

		public event FrameworkMessageHandler CloseRequested
		{
			add		{ this.AddMessageHandler( MessageSliderDialogCloseRequested, 		value ); }
			remove	{ this.RemoveMessageHandler( MessageSliderDialogCloseRequested,		value ); }
		}

		// Members

		public Slider.OrientationMode 	Orientation 	= Slider.OrientationMode.Vertical;

		public bool	WaitsForApply
		{
			get
			{
				return _waitsForApply;
			}
			set
			{
				// Returning on an unchanged value stops a second true from building another pair
				// of buttons, and a second false from touching buttons that are already null.
				if ( value == _waitsForApply )
					return;

				// Create controls.

				if ( value )
				{
					// Apply.

					_applyButton = new Button();

					// Apply is aligned positive on axis 0 and negative on axis 1, while Cancel is
					// positive on both, so the two sit at opposite ends of axis 1.
					_applyButton.Parent 			= _window;
					_applyButton.VisualizationClass	= "Apply";
					
					_applyButton.Text 				= "Apply";

					_applyButton.LayoutAttributes.Size 				= new Vector3( 50, 50, 1 );

					_applyButton.Activated += OnApplyButtonActivated;

					_applyButton.LayoutAttributes.Alignment[ 0 ]	= Alignment.Positive;
					_applyButton.LayoutAttributes.Alignment[ 1 ]	= Alignment.Negative;

					// Cancel.

					_cancelButton = new Button();

					_cancelButton.Parent 			= _window;

					_cancelButton.Text 				= "Cancel";

					_cancelButton.LayoutAttributes.Size				= new Vector3( 20, 20, 1 );
					_cancelButton.LayoutAttributes.MarginsPositive[ 0 ]	= 5;
					_cancelButton.LayoutAttributes.MarginsPositive[ 1 ]	= 5;

					_cancelButton.Activated += OnCancelButtonActivated;

					_cancelButton.LayoutAttributes.Alignment[ 0 ]	= Alignment.Positive;
					_cancelButton.LayoutAttributes.Alignment[ 1 ]	= Alignment.Positive;
				}
				// Destroy controls.
				else
				{
					// Setting Parent to null removes the buttons from the window; their Activated
					// handlers are not unsubscribed.
					_applyButton.Parent = null;
					_applyButton = null;

					_cancelButton.Parent = null;
					_cancelButton = null;
				}

				// Set flag.

				_waitsForApply = value;

				// Sliders already added get the new flag here; sliders added later take it in
				// AddSlider.
				foreach ( var slider in _sliders )
				{
					slider.WaitsForApply = value;
				}
			}
		}

		public string Title
		{
			get
			{
				return _window.Title;
			}
			set
			{
				_window.Title = value;
			}
		}

		// Methods

		public void AddSlider( Slider slider )
		{
			_sliders.Add( slider );

			slider.Parent		= _window;
			// Orientation is copied only when the slider is added. Sliders added earlier keep
			// their old Orientation.
			slider.WaitsForApply	= this.WaitsForApply;
			slider.Orientation		= this.Orientation;

			// Size and alignment follow the dialog's Orientation. A vertical slider is 100 by 150
			// and stretches along axis 1. A horizontal one is 150 by 100 and stretches along axis
			// 0.
			if ( Orientation == Slider.OrientationMode.Vertical )
			{
				slider.LayoutAttributes.Size	= new Vector3( 100, 150, 50 );

				slider.LayoutAttributes.Alignment[ 0 ]	= Alignment.Negative;
				slider.LayoutAttributes.Alignment[ 1 ]	= Alignment.Stretch;
			}
			else
			{
				slider.LayoutAttributes.Size	= new Vector3( 150, 100, 50 );

				slider.LayoutAttributes.Alignment[ 0 ]	= Alignment.Stretch;
				slider.LayoutAttributes.Alignment[ 1 ]	= Alignment.Center;
			}
		}

		public IEnumerable<Slider> Sliders
		{
			get
			{
				return _sliders;
			}
		}

		// -------------------------------------------------------------------------
		// - Private
		// -------------------------------------------------------------------------

		// Event handlers

		void OnApplyButtonActivated( FrameworkMessage message )
		{
			// Flush events on sliders.

			foreach ( var slider in _sliders )
			{
				// Only sliders holding a deferred move raise SliderMoved. The dialog stays open,
				// since Apply raises no close request.
				slider.FlushEvents();
			}
		}

		void OnCancelButtonActivated( FrameworkMessage message )
		{
			// Cancel drops the moves made so far, so a later Apply doesn't send them, and asks for
			// closing.
			foreach ( var slider in _sliders )
			{
				slider.DiscardEvents();
			}

			RaiseMessage( SliderDialog.MessageSliderDialogCloseRequested );
		}

		// Members

		private List<Slider>	_sliders;
		private Window			_window;

		private Button			_applyButton;
		private Button 			_cancelButton;

		private bool			_waitsForApply;
	}
}
