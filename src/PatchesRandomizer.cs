using UnityEngine;

public class PatchesRandomizer : MonoBehaviour
{
	public static PatchesRandomizer instance;

	/// <summary>
	/// The track patch the runner is on
	/// </summary>
	public GameObject goCurrentPatch;

	private void Awake()
	{
		instance = this;
	}
}
