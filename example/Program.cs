// The host's part, which the engine and the application do for real: it makes a scene with the
// device stand-in, a target and a stylus, ticks it, then drives a SliderDialog as a pointer would,
// printing what the classes computed.

using System;
using System.Linq;

using UnityEngine;

using cytaVio.UI.Utility;

// Stylus.

var device = new GameObject( "ZSCore" ).AddComponent<ZSCore>();

// This box spans z from 0.9 to 1.1, so a ray from (0.2, 0, 0) along +z enters it at (0.2, 0, 0.9),
// 0.9 away.
var target = new GameObject( "Target" ).AddComponent<Collider>();
target.center = new Vector3( 0.2f, 0, 1 );
target.size = new Vector3( 0.2f, 0.2f, 0.2f );

var stylusObject = new GameObject( "Stylus" );
var stylus = stylusObject.AddComponent<ZSUSimpleStylus>();
stylus.StylusMode = ZSUSimpleStylus.StylusModeEnum.Laser;

// Awake and Start go before any Update, in the order the engine sends them.
stylusObject.SendMessage( "Awake" );
stylusObject.SendMessage( "Start" );

// At (0.2, 0, 0), pointing along +z at the target.
device.PrimaryPose = new Matrix4x4 { m00 = 1, m11 = 1, m22 = 1, m33 = 1, m03 = 0.2f };

for ( var frame = 0; frame < 4; frame++ )
{
	// Button 0 is down only in frames 1 and 2, so the printout should show the down edge in frame
	// 1, the hold in frames 1 and 2 and the up edge in frame 3.
	device.PrimaryButtons[ 0 ] = frame == 1 || frame == 2;
	stylusObject.SendMessage( "Update" );

	Console.WriteLine( $"Laser frame {frame}: over {stylus.HoverObject?.name ?? "nothing"} at {stylus.HoverPoint}, distance {stylus.HoverDistance}, button 0 down {stylus.GetButtonDown( 0 )} held {stylus.GetButton( 0 )} up {stylus.GetButtonUp( 0 )}" );
}

stylus.StylusMode = ZSUSimpleStylus.StylusModeEnum.Wand;
stylusObject.SendMessage( "Update" );
Console.WriteLine( $"Wand tip {stylus.HoverPoint}, direction {stylus.Direction}" );

// Slider dialog.

var dialog = new SliderDialog { Title = "Lighting", WaitsForApply = true };
// Update lays out the window and sliders inside this size.
dialog.LayoutAttributes.Size = new Vector3( 300, 400, 50 );
dialog.CloseRequested += message => Console.WriteLine( $"{message.Name} from {message.Sender.GetType().Name}" );

// The second slider has no tick at either end of its track.
foreach ( var ticks in new[] { new[] { 0f, 0.5f, 1f }, new[] { 0.25f, 0.5f, 0.75f } } )
{
	var slider = new Slider { Ticks = ticks };
	slider.Moved += message => Console.WriteLine( $"{message.Name}: value {( (Slider) message.Sender ).Value}" );
	dialog.AddSlider( slider );
}

// Update runs before the drag so that the sliders have their laid-out size and their handles.
dialog.Update();
// WaitsForApply holds this move back, so no Moved line prints yet.
dialog.Sliders.First().NotifyPointerDragged( new PointerMessage { PositionLocal = new Vector3( 0, 100, 0 ) } );

// The dialog's single child is its window, whose buttons are Apply and then Cancel.
var buttons = dialog.Children.Single().Children.OfType<Button>().ToArray();
// Apply raises the held move, which prints it; Cancel then raises CloseRequested.
buttons[ 0 ].NotifyPointerActivated( new PointerMessage() );
buttons[ 1 ].NotifyPointerActivated( new PointerMessage() );

Console.WriteLine( "Values: " + string.Join( ", ", dialog.Sliders.Select( slider => slider.Value ) ) );

Print( dialog, 0 );

// Prints the control tree depth first, indented two spaces per level, with the text of text blocks
// and buttons.
void Print( FrameworkControl control, int depth )
{
	var text = ( control as TextBlock )?.Text ?? ( control as Button )?.Text;

	Console.WriteLine( $"{new string( ' ', 2 * depth )}{control.GetType().Name} {control.VisualizationClass} at {control.Position} size {control.LayoutAttributes.Size} {text}" );

	foreach ( var child in control.Children )
		Print( child, depth + 1 );
}
