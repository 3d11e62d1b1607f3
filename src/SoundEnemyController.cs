using UnityEngine;

/// <summary>
/// The sound of the enemy's chase
/// </summary>
public class SoundEnemyController : MonoBehaviour
{
	public static SoundEnemyController instance;

	public AudioSource _Evict;

	private void Awake()
	{
		instance = this;
	}

	public void PlayEvict(bool isPlay)
	{
		Helper.PlaySound(_Evict, isPlay);
	}
}
