using UnityEngine;

using Xunit;

/// <summary>
/// The stylus jobs, through ZSUSimpleStylus as the engine runs it. The scene is shared by all
/// tests, so every stylus test reads the one ZSCore made here, one test at a time.
/// </summary>
public class StylusTests
{
	/// <summary>
	/// It is made once for the class, and StartStylus resets its pose and buttons.
	/// </summary>
	static readonly ZSCore _device = new GameObject( "ZSCore" ).AddComponent<ZSCore>();

	static ZSUSimpleStylus StartStylus( ZSUSimpleStylus.StylusModeEnum mode, Matrix4x4 pose )
	{
		_device.PrimaryPose = pose;
		// A fresh array keeps a press left by an earlier test from carrying into the next one.
		_device.PrimaryButtons = new bool[ 4 ];

		var stylusObject = new GameObject( "Stylus" );
		var stylus = stylusObject.AddComponent<ZSUSimpleStylus>();

		stylus.StylusMode = mode;
		stylusObject.SendMessage( "Awake" );
		stylusObject.SendMessage( "Start" );

		return stylus;
	}

	[Fact]
	public void ButtonEdgesFollowThePress()
	{
		var stylus = StartStylus( ZSUSimpleStylus.StylusModeEnum.Wand, Matrix4x4.identity );

		// The first Update after the press reports down and held, and the next reports only held.
		// The Update after the release reports up, and the one after that clears it.
		_device.PrimaryButtons[ 2 ] = true;
		stylus.gameObject.SendMessage( "Update" );
		Assert.True( stylus.GetButtonDown( 2 ) && stylus.GetButton( 2 ) && !stylus.GetButtonUp( 2 ) );
		Assert.False( stylus.GetButtonDown( 1 ) );

		stylus.gameObject.SendMessage( "Update" );
		Assert.True( stylus.GetButton( 2 ) && !stylus.GetButtonDown( 2 ) );

		_device.PrimaryButtons[ 2 ] = false;
		stylus.gameObject.SendMessage( "Update" );
		Assert.True( stylus.GetButtonUp( 2 ) && !stylus.GetButton( 2 ) );

		stylus.gameObject.SendMessage( "Update" );
		Assert.False( stylus.GetButtonUp( 2 ) );
	}

	[Fact]
	public void WandTipLiesWandLengthAlongForward()
	{
		// Turned 90 degrees about y, so forward is +x, and moved to (1, 2, 3).
		var pose = new Matrix4x4 { m02 = 1, m11 = 1, m20 = -1, m03 = 1, m13 = 2, m23 = 3, m33 = 1 };
		// The pose maps forward (0, 0, 1) to its third column (m02, m12, m22) = (1, 0, 0). The tip
		// is then (1, 2, 3) + 0.5 * (1, 0, 0) = (1.5, 2, 3). A 90-degree turn about y has y = w =
		// sin 45° ≈ 0.7071.
		var stylus = StartStylus( ZSUSimpleStylus.StylusModeEnum.Wand, pose );

		stylus.WandLength = 0.5f;
		stylus.gameObject.SendMessage( "Update" );

		Assert.Equal( new Vector3( 1, 0, 0 ), stylus.Direction );
		Assert.Equal( 0.7071f, stylus.Orientation.y, 3 );
		Assert.Equal( 0.7071f, stylus.Orientation.w, 3 );
		Assert.Equal( new Vector3( 1.5f, 2, 3 ), stylus.HoverPoint );
		Assert.Equal( 0.5f, stylus.HoverDistance );
	}

	[Fact]
	public void LaserHitsTheColliderInLineAndMissesToInfinity()
	{
		var target = new GameObject( "Target" ).AddComponent<Collider>();
		target.center = new Vector3( 0, 0, 10 );
		target.size = new Vector3( 2, 2, 2 );
		var nearer = new GameObject( "Off the line" ).AddComponent<Collider>();
		nearer.center = new Vector3( 5, 0, 5 );
		nearer.size = new Vector3( 2, 2, 2 );

		// The ray from the origin along +z enters the target box, which runs from z 9 to 11, at z
		// = 9. The other box spans x 4 to 6, so the ray at x = 0 never enters it, although its
		// centre is nearer.
		var stylus = StartStylus( ZSUSimpleStylus.StylusModeEnum.Laser, Matrix4x4.identity );
		stylus.gameObject.SendMessage( "Update" );

		Assert.Same( target.gameObject, stylus.HoverObject );
		Assert.Equal( new Vector3( 0, 0, 9 ), stylus.HoverPoint );
		Assert.Equal( 9, stylus.HoverDistance );

		// Pointing backwards, away from every collider.
		_device.PrimaryPose = new Matrix4x4 { m00 = -1, m11 = 1, m22 = -1, m33 = 1 };
		// With no hit, the point is (0, 0, -1) taken to infinity, just as MakeInfinite would make
		// it, and the distance is infinite.
		stylus.gameObject.SendMessage( "Update" );

		Assert.Null( stylus.HoverObject );
		Assert.Equal( new Vector3( 0, 0, float.NegativeInfinity ), stylus.HoverPoint );
		Assert.Equal( float.PositiveInfinity, stylus.HoverDistance );
	}
}
