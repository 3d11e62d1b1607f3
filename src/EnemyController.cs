using UnityEngine;

/// <summary>
/// The enemy that chases the runner for a time after a trip
/// </summary>
public class EnemyController : MonoBehaviour
{
	public static EnemyController instance;

	public float _ChaseTime = 3.0f;

	private bool bChase;
	private float fChaseTimeStart;

	private void Awake()
	{
		instance = this;
	}

	void Update()
	{
		if (bChase && Time.time >= fChaseTimeStart + _ChaseTime)
		{
			bChase = false;
			PlayerControler.instance.setEvict(false);
		}
	}

	public void setChaseTimeStart()
	{
		bChase = true;
		fChaseTimeStart = Time.time;
	}

	/// <summary>
	/// The enemy has caught the runner.
	/// </summary>
	public void PullPlayer()
	{
		bChase = false;
		this.transform.position = PlayerControler.instance.transform.position;
	}
}
