using UnityEngine;

/// <summary>
/// What the runner does to pass an obstacle
/// </summary>
public class ObstacleScript : MonoBehaviour
{
	public enum Action
	{
		Jump,
		Down,
	}

	public Action _Action;
}
