namespace cytaVio.UI.Utility {
	/// <summary>
	/// A 3D model that the renderer picks by VisualizationClass.
	/// </summary>
	public class Model : FrameworkControl
	{
	}

	/// <summary>
	/// A flat surface that the renderer picks by VisualizationClass.
	/// </summary>
	public class Plane : FrameworkControl
	{
	}

	/// <summary>
	/// An empty slot in the layout.
	/// </summary>
	public class Placeholder : FrameworkControl
	{
	}

	/// <summary>
	/// A block of text that the renderer draws.
	/// </summary>
	public class TextBlock : FrameworkControl
	{
		public string Text;
	}
}
