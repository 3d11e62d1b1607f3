using UnityEngine;

public class PowerupsMainController : MonoBehaviour
{
	public static PowerupsMainController instance;

	private void Awake()
	{
		instance = this;
	}

	/// <summary>
	/// Ends the power-ups that are on.
	/// </summary>
	public void ResetPower()
	{
		PlayerControler.instance.ActiveDefence(false);
	}
}
