using UnityEngine;

public class CameraController1 : MonoBehaviour
{
	public static CameraController1 instance;

	/// <summary>
	/// The camera is pursuing a target: the runner's swipes are ignored.
	/// </summary>
	public bool _isTargetPursuit;

	private void Awake()
	{
		instance = this;
	}
}
