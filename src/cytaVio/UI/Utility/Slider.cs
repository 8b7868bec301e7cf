using System.Linq;

using UnityEngine;

using cytaVio.UI.Utility;
using cytaVio.UI.Utility.Extensions;

namespace cytaVio.UI.Utility {
	/// <summary>
	/// A track with tick marks and a handle dragged along it. Value is a fraction of the track
	/// length.
	/// </summary>
	public class Slider : FrameworkControl
	{
		// -------------------------------------------------------------------------
		// - Constants
		// -------------------------------------------------------------------------

		// Enums

		public enum OrientationMode
		{
			Horizontal,
			Vertical
		}

		// Messages

		public const string MessageSliderMoved = "SliderMoved";

		// -------------------------------------------------------------------------
		// - Public
		// -------------------------------------------------------------------------

		// Methods

		public Slider()
		{
			this.LayoutEnabledChildren = false;
			
			this.LayoutAttributes.MarginsNegative 	= new Vector3( 0, 25, 0 );
			this.LayoutAttributes.MarginsPositive 	= new Vector3( 0, 25, 25 );

			// Handle.

			_handleModel = new Model();
			_handleModel.VisualizationClass = "Handle";
			_handleModel.LayoutAttributes.IsEnabledSelf = false;
			_handleModel.LayoutAttributes.Size = new Vector3( 100, 50, 100 );
			
			this.AddChild( _handleModel );

			// Track.

			_trackModel = new Model();
			_trackModel.VisualizationClass = "Track";
			_trackModel.LayoutAttributes.IsEnabledSelf = false;
			
			if ( Orientation == OrientationMode.Vertical )
			{
				_trackModel.LayoutAttributes.Size = new Vector3( 50, 150, 50 );
			}
			else
			{
				_trackModel.LayoutAttributes.Size = new Vector3( 150, 50, 50 );
			}
			
			this.AddChild( _trackModel );
		}

		// Members

		public OrientationMode Orientation = OrientationMode.Vertical;
		public bool WaitsForApply;
		public float Value { get; set; }
		public bool SnapsToTicks = true;
		public float[] Ticks
		{
			get
			{
				return _ticks;
			}
			set
			{
				_ticks 		= value;

				// Old tick models are detached, and clearing them makes the next Update build ticks
				// for the new array.
				if ( _tickModels != null )
				{
					foreach ( var model in _tickModels )
					{
						model.Parent = null;
					}
				}

				_tickModels	= null;
			}
		}

		// Events

		public event FrameworkMessageHandler Moved
		{
			add		{ this.AddMessageHandler( MessageSliderMoved, 		value ); }
			remove	{ this.RemoveMessageHandler( MessageSliderMoved,	value ); }
		}

		// Methods

		public override void Update()
		{
			var forward = Orientation == OrientationMode.Vertical 	? Vector3.up 		: Vector3.right;

			// Half the size along the slide axis, e.g. a vertical size of 150 gives a track from
			// -75 to +75 on y.
			var center = Vector3.Scale( 0.5f * this.LayoutAttributes.Size, forward );

			_trackStart = -center;
			_trackEnd 	= center;

			// Create ticks if they haven't been created yet.

			if ( _tickModels == null )
			{
				// Ticks must be set before the first Update, since its length sizes the tick
				// array.
				_tickModels = new Model[ _ticks.Length ];

				for ( var index = 0; index < _ticks.Length; index++ )
				{
					// Create tick model.
					var model = new Model();

					model.VisualizationClass = "Tick";
					model.LayoutAttributes.IsEnabledSelf = false;

					AddChild( model );

					// Set model position.

					var tickPosition = _ticks[ index ];

					model.Position = _trackStart + tickPosition * ( _trackEnd - _trackStart );
					
					// Set model size.

					if ( Orientation == OrientationMode.Vertical )
					{
						model.LayoutAttributes.Size = new Vector3( 50, 2, 50 );
					}
					else
					{
						model.LayoutAttributes.Size = new Vector3( 2, 50, 50 );
					}

					_tickModels[ index ] = model;
				}
			}

			base.Update();
		}

		public override void NotifyPointerDragged( PointerMessage pointerMessage )
		{
			// Get fraction along direction vector.

			var trackDirection 		= _trackEnd - _trackStart;
			var pointerDirection	= Vector3.Project( pointerMessage.PositionLocal - _trackStart, trackDirection );

			// The pointer is projected onto the track and kept on it, e.g. 75 units along a
			// 150-unit track gives 0.5, and a point before the start gives 0.
			var length		= Mathf.Clamp01( Vector3.Dot( pointerDirection, trackDirection ) / Vector3.Dot( trackDirection, trackDirection ) );

			// Round length to the nearest tick.

			if ( SnapsToTicks )
			{
				// Starting at the first tick keeps the value on a tick. A tick must be strictly
				// closer to win, so ties keep the earlier tick.
				var nearestValue 		= this.Ticks.FirstOrDefault();

				foreach ( var value in this.Ticks )
				{
					if ( Mathf.Abs( length - value ) < Mathf.Abs( length - nearestValue ) )
					{
						nearestValue = value;
					}
				}

				length = nearestValue;
			}
			
			// Set value.

			this.Value = length;

			// Set position.
			
			var handlePosition = _trackStart + this.Value * trackDirection;

			// A message is raised only when the handle really moves, so dragging within one
			// snapped tick sends nothing.
			if ( !Mathf.Approximately( Vector3.Distance( handlePosition, _handleModel.Position ), 0.0f ) )
			{
				_handleModel.Position = handlePosition;

				if ( this.WaitsForApply )
				{
					// While waiting for apply, any number of moves become one message at
					// FlushEvents.
					_isDirty = true;
				}
				else
				{
					RaiseMessage( Slider.MessageSliderMoved );
				}
			}
		}

		/// <summary>
		/// Drops a deferred SliderMoved, so moves made before a cancel are not raised later.
		/// </summary>
		public void DiscardEvents()
		{
			_isDirty = false;
		}

		/// <summary>
		/// Raises at most one deferred SliderMoved and clears the flag. Nothing is raised if
		/// nothing moved.
		/// </summary>
		public void FlushEvents()
		{
			if ( _isDirty )
			{
				RaiseMessage( Slider.MessageSliderMoved );

				_isDirty = false;
			}
		}

		// -------------------------------------------------------------------------
		// - Private
		// -------------------------------------------------------------------------

		// Members

		private Vector3		_trackStart;
		private Vector3 	_trackEnd;

		private Model		_handleModel;
		private Model 		_trackModel;

		private bool		_isDirty;
		private float[]		_ticks;
		private Model[]		_tickModels;
	}
}
