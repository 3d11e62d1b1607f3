/*
 * Two small shared helpers: replace a vector's y, and start or stop a sound by a flag.
 */
using UnityEngine;

public class Helper
{
	public static Vector3 SetTransformY(Vector3 v3Vector, float y)
	{
		v3Vector.y = y;
		return v3Vector;
	}

	public static void PlaySound(AudioSource _Sound, bool isPlay)
	{
		if (isPlay)
			_Sound.Play();
		else
			_Sound.Stop();
	}
}
