// Stand-in for the stylus tracking device's ZSCore component: the device is not here, so the pose
// and the four buttons of the primary target are state that a test or the example sets.

using UnityEngine;

/// <summary>
/// Answers tracker queries from the device state that the host sets.
/// </summary>
public class ZSCore : MonoBehaviour
{
	public enum TrackerTargetType
	{
		Primary
	}

	public Matrix4x4 PrimaryPose = Matrix4x4.identity;
	public bool[] PrimaryButtons = new bool[ 4 ];

	public bool IsTrackerTargetButtonPressed( TrackerTargetType targetType, int buttonId )
	{
		return PrimaryButtons[ buttonId ];
	}

	public Matrix4x4 GetTrackerTargetWorldPose( TrackerTargetType targetType )
	{
		return PrimaryPose;
	}
}
