using UnityEngine;

/// <summary>
/// Turns a press and release of the mouse or a finger into a swipe
/// </summary>
public class SwipeControls : MonoBehaviour
{
	public enum SwipeDirection
	{
		Null,
		Jump,
		Duck,
		Left,
		Right,
	}

	public float _MinSwipeLength = 50.0f;

	private Vector3 v3SwipeStart;

	/// <summary>
	/// Called once a frame: the direction of a swipe released in this frame, else Null.
	/// </summary>
	public SwipeDirection getSwipeDirection()
	{
		if (Input.GetMouseButtonDown(0))
			v3SwipeStart = Input.mousePosition;
		if (!Input.GetMouseButtonUp(0))
			return SwipeDirection.Null;
		Vector3 v3Swipe = Input.mousePosition - v3SwipeStart;
		if (v3Swipe.magnitude < _MinSwipeLength)
			return SwipeDirection.Null;
		if (Mathf.Abs(v3Swipe.x) > Mathf.Abs(v3Swipe.y))
			return v3Swipe.x > 0 ? SwipeDirection.Right : SwipeDirection.Left;
		return v3Swipe.y > 0 ? SwipeDirection.Jump : SwipeDirection.Duck;
	}
}
