/*
 * Checks the UI controls by building them in code, calling Update to lay them out and create their
 * parts, then sending pointer notifications and reading children, positions, values and raised
 * messages. The helpers give a pointer at a local height and a slider that is already sized and
 * updated. Handlers count or collect the messages, so each test can check how many were raised and
 * when. Every slider here is 150 high, and the asserted values put its track ends at y = -75 and
 * 75.
 */
using System.Collections.Generic;
using System.Linq;

using UnityEngine;

using cytaVio.UI.Utility;
using cytaVio.UI.Utility.Extensions;

using Xunit;

/// <summary>
/// The controls' jobs, driven as the application drives them: Update, then pointer
/// notifications on the control under the pointer.
/// </summary>
public class ControlTests
{
	/// <summary>
	/// The pointer sits at height y in the receiving control's space, with x and z at zero.
	/// </summary>
	static PointerMessage At( float y )
	{
		return new PointerMessage { PositionLocal = new Vector3( 0, y, 0 ) };
	}

	/// <summary>
	/// A pointer at y maps to (y + 75) / 150 of the track. Update runs first so the tick and handle
	/// children exist before any drag.
	/// </summary>
	static Slider MakeSlider( params float[] ticks )
	{
		var slider = new Slider { Ticks = ticks };

		slider.LayoutAttributes.Size = new Vector3( 100, 150, 50 );
		slider.Update();

		return slider;
	}

	[Fact]
	public void ButtonShowsTextHoverAndRaisesActivated()
	{
		var button = new Button { Text = "OK" };
		var activations = new List<FrameworkMessage>();
		button.Activated += activations.Add;

		// Update creates the parts: a text block that shows the button's text and a model that
		// shows hover.
		button.Update();
		Assert.Equal( "OK", button.Children.OfType<TextBlock>().Single().Text );

		var model = button.Children.OfType<Model>().Single();
		button.NotifyPointerEntered( At( 0 ) );
		Assert.Equal( "Hover", model.VisualizationState );
		button.NotifyPointerExited( At( 0 ) );
		Assert.Null( model.VisualizationState );

		button.NotifyPointerActivated( At( 0 ) );
		Assert.Equal( Button.MessageButtonActivated, activations.Single().Name );
		Assert.Same( button, activations.Single().Sender );
	}

	[Fact]
	public void WindowLaysOutTitleAboveContent()
	{
		var window = new Window { Title = "Light", Content = "Brightness" };
		window.LayoutAttributes.Size = new Vector3( 200, 300, 10 );

		// The title takes a 50-high band at the top, centred at 150 - 25 = 125. The content fills
		// the other 250, centred at -150 + 125 = -25. Both take the full width and depth.
		window.Update();

		var blocks = window.Children.OfType<TextBlock>().ToArray();
		Assert.Equal( new[] { "Light", "Brightness" }, blocks.Select( block => block.Text ) );
		Assert.Equal( new Vector3( 0, 125, 0 ), blocks[ 0 ].Position );
		Assert.Equal( new Vector3( 200, 50, 10 ), blocks[ 0 ].LayoutAttributes.Size );
		Assert.Equal( new Vector3( 0, -25, 0 ), blocks[ 1 ].Position );
		Assert.Equal( new Vector3( 200, 250, 10 ), blocks[ 1 ].LayoutAttributes.Size );

		window.NotifyPointerEntered( At( 0 ) );
		Assert.Equal( "Hover", window.Children.OfType<Plane>().Single().VisualizationState );
	}

	[Fact]
	public void SliderDragSnapsMovesTheHandleAndRaisesMovedOnce()
	{
		var slider = MakeSlider( 0, 0.5f, 1 );
		var moves = 0;
		slider.Moved += message => moves++;

		Assert.Equal( 3, slider.Children.Count( control => control.VisualizationClass == "Tick" ) );

		// (40 + 75) / 150 ≈ 0.77 and (70 + 75) / 150 ≈ 0.97 both snap to tick 1. The value changes
		// once, so Moved fires once, and the handle sits at the top, y = 75.
		slider.NotifyPointerDragged( At( 40 ) );
		slider.NotifyPointerDragged( At( 70 ) );

		Assert.Equal( 1, slider.Value );
		Assert.Equal( new Vector3( 0, 75, 0 ), slider.Children.Single( control => control.VisualizationClass == "Handle" ).Position );
		Assert.Equal( 1, moves );

		// (-70 + 75) / 150 ≈ 0.03 snaps to 0, and (-10 + 75) / 150 ≈ 0.43 snaps to 0.5. Neither
		// raises Moved; the first FlushEvents raises the held move and the second finds none.
		slider.WaitsForApply = true;
		slider.NotifyPointerDragged( At( -70 ) );
		slider.NotifyPointerDragged( At( -10 ) );
		Assert.Equal( 1, moves );

		slider.FlushEvents();
		slider.FlushEvents();
		Assert.Equal( 2, moves );

		// Without snapping the value follows the pointer, and stays on the track past either end.
		slider.SnapsToTicks = false;
		// -100 and 100 lie past the ends at -75 and 75, and they give 0 and 1 rather than values
		// outside the range.
		slider.NotifyPointerDragged( At( -100 ) );
		Assert.Equal( 0, slider.Value );
		slider.NotifyPointerDragged( At( 100 ) );
		Assert.Equal( 1, slider.Value );
	}

	[Fact]
	public void SliderSnapsOnlyToTicks()
	{
		var slider = MakeSlider( 0.25f, 0.5f, 0.75f );

		// 0.05 of the track is nearest to 0, where no tick is.
		slider.NotifyPointerDragged( At( -67.5f ) );
		Assert.Equal( 0.25f, slider.Value );

		// Halfway between two ticks keeps the earlier one.
		slider.NotifyPointerDragged( At( 18.75f ) );
		// (18.75 + 75) / 150 = 0.625, exactly midway between 0.5 and 0.75.
		Assert.Equal( 0.5f, slider.Value );
	}

	[Fact]
	public void SliderDialogAddsButtonsAppliesAndCancels()
	{
		var dialog = new SliderDialog { Orientation = Slider.OrientationMode.Horizontal, WaitsForApply = true };
		var window = dialog.Children.OfType<Window>().Single();
		var slider = new Slider { Ticks = new[] { 0f, 1f } };
		var moves = 0;
		var closeRequests = 0;
		slider.Moved += message => moves++;
		dialog.CloseRequested += message => closeRequests++;

		// AddSlider puts the slider in the dialog's window and passes down WaitsForApply and
		// Orientation. After Update the slider spans the dialog's full width of 400.
		dialog.AddSlider( slider );
		dialog.LayoutAttributes.Size = new Vector3( 400, 300, 50 );
		dialog.Update();

		Assert.Same( window, slider.Parent );
		Assert.True( slider.WaitsForApply );
		Assert.Equal( Slider.OrientationMode.Horizontal, slider.Orientation );
		Assert.Equal( 400, slider.LayoutAttributes.Size.x );

		// The slider is horizontal, so it reads x; the move is held back until Apply.
		slider.NotifyPointerDragged( new PointerMessage { PositionLocal = new Vector3( 150, 0, 0 ) } );
		Assert.Equal( 0, moves );

		var buttons = window.Children.OfType<Button>().ToArray();
		Assert.Equal( new[] { "Apply", "Cancel" }, buttons.Select( button => button.Text ) );

		// Apply raises the held move; Cancel raises CloseRequested on the dialog.
		buttons[ 0 ].NotifyPointerActivated( At( 0 ) );
		Assert.Equal( 1, moves );
		buttons[ 1 ].NotifyPointerActivated( At( 0 ) );
		Assert.Equal( 1, closeRequests );

		// Turning WaitsForApply off takes the Apply and Cancel buttons away.
		dialog.WaitsForApply = false;
		Assert.Empty( window.Children.OfType<Button>() );
	}

	[Fact]
	public void LayoutAlignsEachAxisInsideTheMargins()
	{
		var parent = new Model();
		parent.LayoutAttributes.Size = new Vector3( 100, 100, 100 );
		var child = new Model();
		child.LayoutAttributes.Size = new Vector3( 10, 10, 10 );
		child.LayoutAttributes.MarginsNegative = new Vector3( 5, 5, 5 );
		child.LayoutAttributes.MarginsPositive = new Vector3( 15, 15, 15 );
		child.LayoutAttributes.Alignment = new[] { Alignment.Negative, Alignment.Center, Alignment.Positive };
		var hidden = new Model();
		hidden.LayoutAttributes.IsEnabledSelf = false;
		parent.AddChild( child );
		parent.AddChild( hidden );

		// In a 100 box running from -50 to 50, with margins of 5 low and 15 high: Negative puts
		// the low edge at -45, so the centre is at -40. Center centres the child in -45..35, at
		// -5. Positive puts the high edge at 35, so the centre is at 30. The disabled child gets
		// size zero, although by default it would stretch.
		parent.Update();

		Assert.Equal( new Vector3( -40, -5, 30 ), child.Position );
		Assert.Equal( new Vector3( 10, 10, 10 ), child.LayoutAttributes.Size );
		Assert.Equal( Vector3.zero, hidden.LayoutAttributes.Size );
	}

	[Fact]
	public void ParentMovesTheChildAndNullTakesItOut()
	{
		var first = new Model();
		var second = new Model();
		var child = new Model { Parent = first };

		child.Parent = second;
		Assert.Empty( first.Children );
		Assert.Same( child, second.Children.Single() );

		child.Parent = null;
		Assert.Empty( second.Children );
	}

	[Fact]
	public void RemovedHandlerNoLongerReceives()
	{
		var button = new Button();
		var kept = 0;
		var removed = 0;
		FrameworkMessageHandler removedHandler = message => removed++;
		button.Activated += message => kept++;
		button.Activated += removedHandler;

		// Removing one handler leaves the other still registered for the same message.
		button.Activated -= removedHandler;
		button.NotifyPointerActivated( At( 0 ) );

		Assert.Equal( 1, kept );
		Assert.Equal( 0, removed );
	}
}
