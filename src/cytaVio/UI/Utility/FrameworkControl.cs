/*
 * Keeps a tree of controls and lays it out from the top down. The Parent setter is the only code
 * that edits the children lists, and it keeps both sides in step. Update lays out a control's
 * children and then recurses into each, so a size that a parent writes into a child is in place
 * before that child lays out its own children. RaiseMessage calls the handlers that the extension
 * methods add under a message name.
 */
using System.Collections.Generic;

using UnityEngine;

namespace cytaVio.UI.Utility {
	/// <summary>
	/// A node of the control tree: its look for the renderer, its layout inside the parent, pointer
	/// notifications and named messages to registered handlers.
	/// </summary>
	public class FrameworkControl
	{
		// -------------------------------------------------------------------------
		// - Public
		// -------------------------------------------------------------------------

		// Members

		public string VisualizationClass;
		public string VisualizationState;

		public LayoutAttributes LayoutAttributes = new LayoutAttributes();
		public bool LayoutEnabledChildren = true;

		// The centre in the parent's space, whose origin is the parent's centre.
		public Vector3 Position;

		public FrameworkControl Parent
		{
			get
			{
				return _parent;
			}
			set
			{
				// Leaving the old list first keeps a control in at most one children list. Setting
				// null detaches it; setting the same parent again moves it to the end.
				_parent?._children.Remove( this );

				_parent = value;

				_parent?._children.Add( this );
			}
		}

		public IEnumerable<FrameworkControl> Children
		{
			get
			{
				return _children;
			}
		}

		// Methods

		public void AddChild( FrameworkControl child )
		{
			child.Parent = this;
		}

		public virtual void Update()
		{
			if ( LayoutEnabledChildren )
				LayoutChildren();

			foreach ( var child in _children )
				child.Update();
		}

		public virtual void NotifyPointerActivated( PointerMessage pointerMessage )
		{
		}

		public virtual void NotifyPointerEntered( PointerMessage pointerMessage )
		{
		}

		public virtual void NotifyPointerExited( PointerMessage pointerMessage )
		{
		}

		public virtual void NotifyPointerDragged( PointerMessage pointerMessage )
		{
		}

		// -------------------------------------------------------------------------
		// - Protected
		// -------------------------------------------------------------------------

		// Methods

		/// <summary>
		/// Places each enabled child per axis inside this control's Size less the child's margins.
		/// </summary>
		protected virtual void LayoutChildren()
		{
			foreach ( var child in _children )
			{
				var attributes = child.LayoutAttributes;

				if ( !attributes.IsEnabledSelf )
					continue;

				for ( var axis = 0; axis < 3; axis++ )
				{
					// Example: parent Size.x 10 with child margins 1 and 2 gives low = 1 - 5 = -4
					// and high = 5 - 2 = 3.
					var low		= attributes.MarginsNegative[ axis ] - 0.5f * LayoutAttributes.Size[ axis ];
					var high	= 0.5f * LayoutAttributes.Size[ axis ] - attributes.MarginsPositive[ axis ];

					// Stretch writes into the child's own attributes, so it overwrites any Size
					// set by hand. With the example numbers, Size.x becomes 7.
					if ( attributes.Alignment[ axis ] == Alignment.Stretch )
						attributes.Size[ axis ] = high - low;

					// Center and Stretch both take the midpoint, here -0.5. Negative with Size 2
					// gives -4 + 1 = -3.
					child.Position[ axis ] = attributes.Alignment[ axis ] switch
					{
						Alignment.Negative	=> low + 0.5f * attributes.Size[ axis ],
						Alignment.Positive	=> high - 0.5f * attributes.Size[ axis ],
						_					=> 0.5f * ( low + high )
					};
				}
			}
		}

		protected void RaiseMessage( string messageName, object data = null )
		{
			// An unknown name leaves handlers null, and nothing is called.
			MessageHandlers.TryGetValue( messageName, out var handlers );

			handlers?.Invoke( new FrameworkMessage { Sender = this, Name = messageName, Data = data } );
		}

		// -------------------------------------------------------------------------
		// - Private
		// -------------------------------------------------------------------------

		// Members

		internal Dictionary<string, FrameworkMessageHandler> MessageHandlers = new Dictionary<string, FrameworkMessageHandler>();

		private FrameworkControl _parent;
		private List<FrameworkControl> _children = new List<FrameworkControl>();
	}
}
