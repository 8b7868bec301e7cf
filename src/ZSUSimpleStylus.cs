/*
 * Turns the primary tracked stylus from ZSCore into pointer input. Each update reads four buttons
 * and the stylus world pose. Button state is kept in current and previous arrays, so GetButtonDown
 * and GetButtonUp can detect a change between two updates. The pose sets Direction and
 * Orientation, and then HoverPoint. In Wand mode HoverPoint sits a fixed WandLength ahead of the
 * stylus. In Laser mode it is where a physics ray from the stylus first hits a collider. Updates
 * do nothing until OnScriptStart has looked up the ZSCore component.
 */
using UnityEngine;

using cytaVio.Common;

public class ZSUSimpleStylus : ZSUIStylusInput {

	// -------------------------------------------------------------------------
	// - Public
	// -------------------------------------------------------------------------

	// Enums

	public enum StylusModeEnum
	{
		Laser = 0,
		Wand = 1
	}
	
	// Members

	public StylusModeEnum StylusMode;

	// Properties

	public override Vector3 HoverPoint { get; protected set; }
	public override Vector3 Direction { get; protected set; }
	public override Quaternion Orientation { get; protected set; }
	public override GameObject HoverObject { get; protected set; }
	public float HoverDistance { get; protected set; }
	
	// Methods

	public override bool GetButton( int buttonId )
	{
		// buttonId indexes the four-entry state arrays, so ids outside 0 to 3 throw
		// IndexOutOfRangeException.
		return _stylusButtonState[ buttonId ];
	}

	public override bool GetButtonDown( int buttonId )
	{
		// True only for the update in which the button went from released to pressed.
		return _stylusButtonState[ buttonId ] && !_stylusButtonStatePrevious[ buttonId ];
	}

	public override bool GetButtonUp( int buttonId )
	{
		return !_stylusButtonState[ buttonId ] && _stylusButtonStatePrevious[ buttonId ];
	}

	// -------------------------------------------------------------------------
	// - Protected
	// -------------------------------------------------------------------------

	// Members

	public float WandLength = 0.15f;

	// Methods

	protected override void OnScriptAwake()
	{
		base.OnScriptAwake();
	}

	protected override void OnScriptStart()
	{
		base.OnScriptStart();

		_cytaVioInterface = GameObject.Find( "ZSCore" ).GetComponent<ZSCore>();
	}

	protected override void OnScriptUpdate()
	{
		base.OnScriptUpdate();

		if ( _cytaVioInterface == null )
			return;
		
		// Update button state.

		for ( int index = 0; index < 4; index++ )
		{
			var buttonPress = _cytaVioInterface.IsTrackerTargetButtonPressed( ZSCore.TrackerTargetType.Primary, index );

			// The old value must be saved before the new reading overwrites it, or press and
			// release edges could never be seen.
			_stylusButtonStatePrevious[ index ] = _stylusButtonState[ index ];
			_stylusButtonState[ index ] = buttonPress;
		}

		// Use stylus pose as wand.
		
		var stylusPose = _cytaVioInterface.GetTrackerTargetWorldPose( ZSCore.TrackerTargetType.Primary );
		{
			// Set direction and orientation.

			var stylusDirection = stylusPose.MultiplyVector( Vector3.forward );
			var stylusUp = stylusPose.MultiplyVector( Vector3.up );

			// Passing the pose's up vector keeps the stylus roll in Orientation, not just its
			// pointing direction.
			var orientation = Quaternion.LookRotation( stylusDirection, stylusUp );

			Direction 	= stylusDirection;
			Orientation	= orientation;

			// Compute hover point from wand.

			if ( StylusMode == StylusModeEnum.Wand )
			{
				var wandOrigin = stylusPose * new Vector4( 0, 0, 0, 1 );
				var wandForward = stylusPose.MultiplyVector( Vector3.forward );

				// Example: a stylus at (0, 0, 0) pointing along +z with WandLength 0.15 gives
				// HoverPoint (0, 0, 0.15). HoverObject is not set in this mode and keeps its last
				// value.
				HoverPoint = new Vector3( wandOrigin.x + wandForward.x * WandLength, wandOrigin.y + wandForward.y * WandLength, wandOrigin.z + wandForward.z * WandLength );
				HoverDistance = WandLength;
			}
			// Otherwise, just use stylus forward direction.

			else if ( StylusMode == StylusModeEnum.Laser )
			{
				// Set hover object and hover point if one wasn't found.

				var stylusOrigin 	= stylusPose.MultiplyPoint( Vector3.zero );
				var stylusPointer 	= stylusPose.MultiplyVector( Vector3.forward );
				var hit				= new RaycastHit();
				var hitPoint 		= Vector3.zero;

				// float.MaxValue leaves the ray unlimited in length, and only the first collider
				// hit is reported.
				if ( Physics.Raycast( stylusOrigin, stylusPointer, out hit, float.MaxValue ) )
				{
					HoverObject = hit.collider.gameObject;

					hitPoint = hit.point;
				}
				else
				{
					HoverObject = null;
					
					hitPoint = stylusPointer.MakeInfinite();
				}

				HoverPoint = hitPoint;
				HoverDistance = ( stylusOrigin - hitPoint ).magnitude;
			}
		}
	}

	// -------------------------------------------------------------------------
	// - Private
	// -------------------------------------------------------------------------

	// Members

	private ZSCore _cytaVioInterface;

	private bool[] _stylusButtonState = new bool[ 4 ];
	private bool[] _stylusButtonStatePrevious = new bool[ 4 ];
}
