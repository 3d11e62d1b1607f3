using UnityEngine;

/// <summary>
/// The sound of a stream on the track
/// </summary>
public class SoundObstructController : MonoBehaviour
{
	public static SoundObstructController instance;

	public AudioSource _Tream;

	private void Awake()
	{
		instance = this;
	}

	public void PlayTream(bool isPlay)
	{
		Helper.PlaySound(_Tream, isPlay);
	}

	public bool CheckPlayTream()
	{
		return _Tream.isPlaying;
	}
}
