/*
 * Holds the runner's four sound sources, with one start-or-stop method each that hands its flag to
 * Helper.PlaySound; Awake stores the instance in the static field, where other code reaches it.
 */
using UnityEngine;

/// <summary>
/// The runner's sounds
/// </summary>
public class SoundPlayerControler : MonoBehaviour
{
	public static SoundPlayerControler instance;

	public AudioSource _Run, _Jump, _Duck, _Hurt;

	private void Awake()
	{
		instance = this;
	}

	public void PlayRun(bool isPlay)
	{
		Helper.PlaySound(_Run, isPlay);
	}

	public void PlayJump(bool isPlay)
	{
		Helper.PlaySound(_Jump, isPlay);
	}

	public void PlayDuck(bool isPlay)
	{
		Helper.PlaySound(_Duck, isPlay);
	}

	public void PlayHurt(bool isPlay)
	{
		Helper.PlaySound(_Hurt, isPlay);
	}
}
