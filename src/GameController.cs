using UnityEngine;

/// <summary>
/// Holds the state of the run and decides what a hit does to the runner
/// </summary>
public class GameController : MonoBehaviour
{
	public static GameController instance;

	public GameState _GameState = new GameState();

	private void Awake()
	{
		instance = this;
	}

	/// <summary>
	/// The runner hit something: 1 an obstacle, 2 a side swipe while the enemy chases.
	/// </summary>
	public void collidedWithObstacle(int typeDie)
	{
		PlayerControler _Player = PlayerControler.instance;
		if (_Player._IsUndie)
			return;
		if (_Player._IsDefence)
		{
			_Player.ActiveDefence(false);
			return;
		}
		_GameState._IsDie = true;
		_Player.Die(typeDie);
	}
}
