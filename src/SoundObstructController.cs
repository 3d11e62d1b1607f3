using UnityEngine;

/// <summary>
/// The sound of a stream on the track
/// </summary>
public class SoundObstructController : MonoBehaviour
{
	public static SoundObstructController instance;

	public AudioSource _Stream;

	private void Awake()
	{
		instance = this;
	}

	public void PlayStream(bool isPlay)
	{
		Helper.PlaySound(_Stream, isPlay);
	}

	public bool CheckPlayStream()
	{
		return _Stream.isPlaying;
	}
}
