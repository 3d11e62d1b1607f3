using UnityEngine;

/// <summary>
/// The track's path as checkpoints, and the runner's current point on it
/// </summary>
public class CheckPointsMain : MonoBehaviour
{
	public static CheckPointsMain instance;

	public Vector3[] _CheckPoints;

	private int iCurrentSegment;
	private Vector2 v2CurrentMidPoint;

	private void Awake()
	{
		instance = this;
	}

	/// <summary>
	/// Makes the point at distance + step along the path the current one. Past the last checkpoint
	/// the path goes on along the last segment.
	/// </summary>
	public float SetNextMidPointandRotation(float distance, float step)
	{
		float fRemaining = distance + step;
		iCurrentSegment = 0;
		while (iCurrentSegment < _CheckPoints.Length - 2 && fRemaining > getSegment(iCurrentSegment).magnitude)
		{
			fRemaining -= getSegment(iCurrentSegment).magnitude;
			iCurrentSegment++;
		}
		Vector3 v3Point = _CheckPoints[iCurrentSegment] + getCurrentDirection() * fRemaining;
		v2CurrentMidPoint = new Vector2(v3Point.x, v3Point.z);
		return distance + step;
	}

	private Vector3 getSegment(int index)
	{
		return Helper.SetTransformY(_CheckPoints[index + 1] - _CheckPoints[index], 0);
	}

	public Vector2 getCurrentMidPoint()
	{
		return v2CurrentMidPoint;
	}

	public Vector3 getCurrentDirection()
	{
		Vector3 v3Direction = getSegment(iCurrentSegment);
		v3Direction.Normalize();
		return v3Direction;
	}

	/// <summary>
	/// The current direction's angle in degrees: 0 along +x.
	/// </summary>
	public float getCurrentAngle()
	{
		Vector3 v3Direction = getCurrentDirection();
		return Mathf.Atan2(v3Direction.z, v3Direction.x) * Mathf.Rad2Deg;
	}
}
