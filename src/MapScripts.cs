using UnityEngine;

/// <summary>
/// The kind of a track patch
/// </summary>
public class MapScripts : MonoBehaviour
{
	// Ro_TL turns left, Ro_TR turns right, Ro_T is any other turn.
	public enum MapType
	{
		Ro_TL,
		Ro_TR,
		Ro_T,
	}

	public MapType _MapType;
}
