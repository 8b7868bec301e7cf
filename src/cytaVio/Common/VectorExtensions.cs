using UnityEngine;

namespace cytaVio.Common {
	/// <summary>
	/// Vector helpers shared by the cytaVio scripts.
	/// </summary>
	public static class VectorExtensions
	{
		/// <summary>
		/// The point at infinity along the vector: each non-zero component becomes infinity with
		/// its sign, and a zero stays zero.
		/// </summary>
		public static Vector3 MakeInfinite( this Vector3 vector )
		{
			for ( var axis = 0; axis < 3; axis++ )
			{
				if ( vector[ axis ] != 0 )
					vector[ axis ] *= float.PositiveInfinity;
			}

			return vector;
		}
	}
}
