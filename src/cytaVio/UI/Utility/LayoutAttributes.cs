using UnityEngine;

namespace cytaVio.UI.Utility {
	/// <summary>
	/// Where a control sits on one axis of its parent.
	/// </summary>
	public enum Alignment
	{
		Negative,
		Center,
		Positive,
		Stretch
	}

	/// <summary>
	/// How a parent lays out a control: its size, its margins on the low and high edges and its
	/// alignment per axis (x, y, z).
	/// </summary>
	public class LayoutAttributes
	{
		// -------------------------------------------------------------------------
		// - Public
		// -------------------------------------------------------------------------

		// Members

		public Vector3 Size;
		public Vector3 MarginsNegative;
		public Vector3 MarginsPositive;

		public Alignment[] Alignment = { Utility.Alignment.Stretch, Utility.Alignment.Stretch, Utility.Alignment.Stretch };

		public bool IsEnabledSelf = true;
	}
}
