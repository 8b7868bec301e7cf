/*
 * A framed panel built from a background plane, a frame model and two text blocks, one for the
 * title and one for the content. Title and Content are plain fields that are copied into the text
 * blocks on every Update. Pointer enter and exit set the background's visual state to "Hover" and
 * clear it again.
 */
using UnityEngine;


using cytaVio.UI.Utility;
using cytaVio.UI.Utility.Extensions;

namespace cytaVio.UI.Utility {
	public class Window : FrameworkControl
	{
		// -------------------------------------------------------------------------
		// - Public
		// -------------------------------------------------------------------------

		// Methods

		public Window()
		{
			// Models.

			this.Title	= string.Empty;
			// Both strings start empty, so Update never hands a null to the text blocks.
			this.Content	= string.Empty;

			// Create background plane.

			_backgroundPlane = new Plane();
			_backgroundPlane.VisualizationClass = "Background";

			this.AddChild( _backgroundPlane );

			// Create frame model.

			_frameModel = new Model();
			_frameModel.VisualizationClass = "Frame";

			this.AddChild( _frameModel );

			// Create title text block.

			_titleTextBlock = new TextBlock();
			_titleTextBlock.VisualizationClass = "Foreground";
			_titleTextBlock.LayoutAttributes.Alignment[ 1 ] = Alignment.Positive;
			// The title is 50 high and aligned positive on axis 1. The content block's positive y
			// margin of 50 keeps it out of that strip.
			_titleTextBlock.LayoutAttributes.Size.y = 50;

			this.AddChild( _titleTextBlock );

			// Create content text block.

			_contentTextBlock = new TextBlock();
			_contentTextBlock.VisualizationClass = "Foreground";
			_contentTextBlock.LayoutAttributes.MarginsPositive.y = 50;

			this.AddChild( _contentTextBlock );
		}

		// Members

		public string 	Title;
		public string 	Content;

		public bool		IsCloseable;

		// Methods

		public override void Update()
		{
			base.Update();

			_titleTextBlock.Text = this.Title;
			_contentTextBlock.Text = this.Content;
		}

		public override void NotifyPointerEntered( PointerMessage pointerMessage )
		{
			_backgroundPlane.VisualizationState = "Hover";
		}

		public override void NotifyPointerExited( PointerMessage pointerMessage )
		{
			_backgroundPlane.VisualizationState = null;
		}

		protected override void LayoutChildren()
		{
			base.LayoutChildren();
		}

		// -------------------------------------------------------------------------
		// - Private
		// -------------------------------------------------------------------------

		// Members

		private Model			_frameModel;
		private Plane			_backgroundPlane;

		private Placeholder		_contentPlaceholder;

		private TextBlock		_contentTextBlock;
		private TextBlock		_titleTextBlock;
	}
}
