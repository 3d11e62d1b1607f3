/*
 * Switches the five tutorial hint objects on and off and keeps flags for whether the up and down
 * hints are showing; GameOver hides all five.
 */
using UnityEngine;

/// <summary>
/// Shows and hides the tutorial's swipe hints
/// </summary>
public class TutorialManager : MonoBehaviour
{
	public static TutorialManager instance;

	/// <summary>
	/// _isUpActive and _isDownActive change only through TutoUp and TutoDown, so activating a hint
	/// object directly leaves them stale.
	/// </summary>
	public bool _isTuto, _isUpActive, _isDownActive;
	public GameObject _TutoUp, _TutoDown, _TutoLeft, _TutoRight, _TutoTurn;

	private void Awake()
	{
		instance = this;
	}

	public void TutoUp(bool isShow)
	{
		_isUpActive = isShow;
		_TutoUp.SetActive(isShow);
	}

	public void TutoDown(bool isShow)
	{
		_isDownActive = isShow;
		_TutoDown.SetActive(isShow);
	}

	public void TutoLeft(bool isShow)
	{
		_TutoLeft.SetActive(isShow);
	}

	public void TutoRight(bool isShow)
	{
		_TutoRight.SetActive(isShow);
	}

	public void TutoTurn(bool isShow)
	{
		_TutoTurn.SetActive(isShow);
	}

	public void GameOver()
	{
		TutoUp(false);
		TutoDown(false);
		TutoLeft(false);
		TutoRight(false);
		TutoTurn(false);
	}
}
