/// <summary>
/// The state of the current run
/// </summary>
public class GameState
{
	public bool _GameActive;
	public bool _IsDie;
}
