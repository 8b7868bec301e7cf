// Stand-in for the Unity engine: only the members that src/ and its host's part call, with the
// maths done for real. The engine itself is not rebuilt; GameObject.SendMessage plays its part of
// sending Awake, Start and Update.

using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	/// <summary>
	/// A point or direction in 3D space.
	/// </summary>
	public struct Vector3
	{
		public float x, y, z;

		public Vector3( float x, float y, float z )
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public float this[ int index ]
		{
			get { return index == 0 ? x : index == 1 ? y : z; }
			set { if ( index == 0 ) x = value; else if ( index == 1 ) y = value; else z = value; }
		}

		public static Vector3 zero		{ get { return new Vector3( 0, 0, 0 ); } }
		public static Vector3 up		{ get { return new Vector3( 0, 1, 0 ); } }
		public static Vector3 right		{ get { return new Vector3( 1, 0, 0 ); } }
		public static Vector3 forward	{ get { return new Vector3( 0, 0, 1 ); } }

		public float magnitude { get { return (float) System.Math.Sqrt( Dot( this, this ) ); } }

		public static Vector3 operator +( Vector3 a, Vector3 b ) { return new Vector3( a.x + b.x, a.y + b.y, a.z + b.z ); }
		public static Vector3 operator -( Vector3 a, Vector3 b ) { return new Vector3( a.x - b.x, a.y - b.y, a.z - b.z ); }
		public static Vector3 operator -( Vector3 a ) { return new Vector3( -a.x, -a.y, -a.z ); }
		public static Vector3 operator *( float d, Vector3 a ) { return new Vector3( d * a.x, d * a.y, d * a.z ); }

		public static Vector3 Scale( Vector3 a, Vector3 b ) { return new Vector3( a.x * b.x, a.y * b.y, a.z * b.z ); }
		public static Vector3 Project( Vector3 vector, Vector3 onNormal ) { return ( Dot( vector, onNormal ) / Dot( onNormal, onNormal ) ) * onNormal; }
		public static float Distance( Vector3 a, Vector3 b ) { return ( a - b ).magnitude; }

		public override string ToString() { return $"({x:0.###}, {y:0.###}, {z:0.###})"; }

		public static float Dot( Vector3 a, Vector3 b ) { return a.x * b.x + a.y * b.y + a.z * b.z; }
		internal static Vector3 Cross( Vector3 a, Vector3 b ) { return new Vector3( a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x ); }
		internal Vector3 normalized { get { return ( 1 / magnitude ) * this; } }
	}

	/// <summary>
	/// A homogeneous point.
	/// </summary>
	public struct Vector4
	{
		public float x, y, z, w;

		public Vector4( float x, float y, float z, float w )
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}
	}

	/// <summary>
	/// A rotation.
	/// </summary>
	public struct Quaternion
	{
		public float x, y, z, w;

		/// The rotation whose z axis is forward and whose y axis leans to up.
		public static Quaternion LookRotation( Vector3 forward, Vector3 upwards )
		{
			var axisZ = forward.normalized;
			var axisX = Vector3.Cross( upwards, axisZ ).normalized;
			var axisY = Vector3.Cross( axisZ, axisX );

			var trace = axisX.x + axisY.y + axisZ.z;
			var q = new Quaternion();

			if ( trace > 0 )
			{
				var s = 2 * (float) System.Math.Sqrt( trace + 1 );
				q.w = s / 4; q.x = ( axisY.z - axisZ.y ) / s; q.y = ( axisZ.x - axisX.z ) / s; q.z = ( axisX.y - axisY.x ) / s;
			}
			else if ( axisX.x > axisY.y && axisX.x > axisZ.z )
			{
				var s = 2 * (float) System.Math.Sqrt( 1 + axisX.x - axisY.y - axisZ.z );
				q.w = ( axisY.z - axisZ.y ) / s; q.x = s / 4; q.y = ( axisY.x + axisX.y ) / s; q.z = ( axisZ.x + axisX.z ) / s;
			}
			else if ( axisY.y > axisZ.z )
			{
				var s = 2 * (float) System.Math.Sqrt( 1 + axisY.y - axisX.x - axisZ.z );
				q.w = ( axisZ.x - axisX.z ) / s; q.x = ( axisY.x + axisX.y ) / s; q.y = s / 4; q.z = ( axisZ.y + axisY.z ) / s;
			}
			else
			{
				var s = 2 * (float) System.Math.Sqrt( 1 + axisZ.z - axisX.x - axisY.y );
				q.w = ( axisX.y - axisY.x ) / s; q.x = ( axisZ.x + axisX.z ) / s; q.y = ( axisZ.y + axisY.z ) / s; q.z = s / 4;
			}

			return q;
		}
	}

	/// <summary>
	/// A 4x4 transform; mRC is row R, column C.
	/// </summary>
	public struct Matrix4x4
	{
		public float m00, m01, m02, m03, m10, m11, m12, m13, m20, m21, m22, m23, m30, m31, m32, m33;

		public static Matrix4x4 identity { get { return new Matrix4x4 { m00 = 1, m11 = 1, m22 = 1, m33 = 1 }; } }

		public Vector3 MultiplyVector( Vector3 v )
		{
			return new Vector3( m00 * v.x + m01 * v.y + m02 * v.z, m10 * v.x + m11 * v.y + m12 * v.z, m20 * v.x + m21 * v.y + m22 * v.z );
		}

		public Vector3 MultiplyPoint( Vector3 p )
		{
			var r = this * new Vector4( p.x, p.y, p.z, 1 );

			return ( 1 / r.w ) * new Vector3( r.x, r.y, r.z );
		}

		public static Vector4 operator *( Matrix4x4 m, Vector4 v )
		{
			return new Vector4(
				m.m00 * v.x + m.m01 * v.y + m.m02 * v.z + m.m03 * v.w,
				m.m10 * v.x + m.m11 * v.y + m.m12 * v.z + m.m13 * v.w,
				m.m20 * v.x + m.m21 * v.y + m.m22 * v.z + m.m23 * v.w,
				m.m30 * v.x + m.m31 * v.y + m.m32 * v.z + m.m33 * v.w );
		}
	}

	/// <summary>
	/// Float helpers.
	/// </summary>
	public static class Mathf
	{
		public static float Abs( float f ) { return System.Math.Abs( f ); }
		public static float Clamp01( float f ) { return System.Math.Clamp( f, 0f, 1f ); }
		public static bool Approximately( float a, float b ) { return System.Math.Abs( a - b ) < 1e-5f; }
	}

	/// <summary>
	/// Base of everything in a scene.
	/// </summary>
	public class Object
	{
		public string name;
	}

	/// <summary>
	/// A part attached to a GameObject.
	/// </summary>
	public class Component : Object
	{
		public GameObject gameObject;
	}

	/// <summary>
	/// A script component; the engine sends it Awake, Start and Update.
	/// </summary>
	public class MonoBehaviour : Component
	{
	}

	/// <summary>
	/// An object in the scene, holding components.
	/// </summary>
	public class GameObject : Object
	{
		public GameObject( string name )
		{
			this.name = name;

			_all.Add( this );
		}

		public static GameObject Find( string name ) { return _all.Find( gameObject => gameObject.name == name ); }

		public T AddComponent<T>() where T : Component, new()
		{
			var component = new T { gameObject = this };

			_components.Add( component );

			return component;
		}

		public T GetComponent<T>() where T : Component { return _components.OfType<T>().FirstOrDefault(); }

		/// Calls the method of that name, whatever its access, on each component, as the engine does.
		public void SendMessage( string methodName )
		{
			foreach ( var component in _components )
			{
				for ( var type = component.GetType(); type != null; type = type.BaseType )
				{
					var method = type.GetMethod( methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, System.Type.EmptyTypes, null );

					if ( method != null )
					{
						method.Invoke( component, null );
						break;
					}
				}
			}
		}

		private static List<GameObject> _all = new List<GameObject>();
		private List<Component> _components = new List<Component>();
	}

	/// <summary>
	/// In this stand-in, an axis-aligned box in world space.
	/// </summary>
	public class Collider : Component
	{
		public Vector3 center;
		public Vector3 size;

		public Collider() { All.Add( this ); }

		internal static List<Collider> All = new List<Collider>();
	}

	/// <summary>
	/// What a raycast hit.
	/// </summary>
	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
	}

	/// <summary>
	/// Ray queries against the colliders.
	/// </summary>
	public static class Physics
	{
		/// The nearest collider box that the ray enters within maxDistance, and the entry point.
		public static bool Raycast( Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance )
		{
			hitInfo = new RaycastHit();
			direction = direction.normalized;

			foreach ( var collider in Collider.All )
			{
				var near = 0.0f;
				var far = maxDistance;

				for ( var axis = 0; axis < 3; axis++ )
				{
					var low = ( collider.center[ axis ] - collider.size[ axis ] / 2 - origin[ axis ] ) / direction[ axis ];
					var high = ( collider.center[ axis ] + collider.size[ axis ] / 2 - origin[ axis ] ) / direction[ axis ];

					near = System.Math.Max( near, System.Math.Min( low, high ) );
					far = System.Math.Min( far, System.Math.Max( low, high ) );
				}

				if ( near <= far )
				{
					maxDistance = near;
					hitInfo = new RaycastHit { collider = collider, point = origin + near * direction };
				}
			}

			return hitInfo.collider != null;
		}
	}
}
