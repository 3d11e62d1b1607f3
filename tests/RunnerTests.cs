/*
 * Plays the runner end to end through the example scene. Most tests call StartRun, which rebuilds
 * the scene, so the objects, the clock and the input start fresh. They then drive frames with
 * Scene.Run and Scene.Swipe and check the runner's position, animator bools, flags and sounds.
 * RunUntil steps single frames until a condition holds, for at most 500 frames, that is 10 seconds
 * at 0.02. The last test builds a bare CheckPointsMain and checks its walk along the path with
 * small numbers.
 */
using System;
using UnityEngine;
using Xunit;

// The stand-in engine has one global scene: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays the example's scene through the engine loop, with swipes and tilt as input.
public class RunnerTests
{
	/// <summary>
	/// These are the same 100-pixel drags as the example's swipe words.
	/// </summary>
	private static readonly Vector3 Up = new Vector3(0, 100, 0), Down = new Vector3(0, -100, 0), Left = new Vector3(-100, 0, 0), Right = new Vector3(100, 0, 0);

	private static PlayerControler StartRun(bool isTuto = false)
	{
		Scene.Build();
		// Tutorial mode is chosen before the run starts.
		TutorialManager.instance._isTuto = isTuto;
		GameController.instance._GameState._GameActive = true;
		PlayerControler.instance.StartGame();
		// One second is 50 frames, so Time.time is 1.0 when a test takes over and every behaviour
		// has had its Start.
		Scene.Run(1.0f);
		return PlayerControler.instance;
	}

	private static void RunUntil(Func<bool> isDone)
	{
		// The cap ends the wait after 500 frames if the condition never holds, so the asserts that
		// follow fail rather than hang.
		for (int i = 0; i < 500 && !isDone(); i++)
			Engine.Frame();
	}

	[Fact]
	public void StartPlacesTheRunnerOnThePathRunning()
	{
		PlayerControler hPlayer = StartRun();
		Assert.Equal(-100f, hPlayer.transform.position.x);
		Assert.Equal(-6f, hPlayer.transform.position.z);
		Assert.True(hPlayer.aPlayer1.GetBool("Run"));
		Assert.Equal(150f, hPlayer.fCurrentWalkSpeed);
		Assert.False(hPlayer._IsFly || hPlayer._IsDefence || hPlayer._IsUndie || hPlayer._IsEvict);
	}

	[Fact]
	public void RunMovesAlongThePathAboveTheGroundUpToTheEndingSpeed()
	{
		PlayerControler hPlayer = StartRun();
		Scene.Run(3.0f);
		Assert.True(hPlayer.transform.position.x > 200);
		// The ground's top is at y 8, so the runner stands 4 above it, checked to three decimals.
		Assert.Equal(12f, hPlayer.transform.position.y, 3);
		// The upper bound allows one frame's acceleration past 230.
		Assert.InRange(hPlayer.fCurrentWalkSpeed, 230f, 230f + hPlayer.fCurrentWalkAccleration * Time.fixedDeltaTime);
	}

	[Fact]
	public void TiltMovesTheRunnerSidewaysNoFurtherThanTheMaximum()
	{
		PlayerControler hPlayer = StartRun();
		Input.acceleration = new Vector3(3, 0, 0);
		Scene.Run(3.0f);
		// A tilt of 3 pushes toward -z, and the offset stops at _DistanceForwardMax, with half a
		// unit of slack.
		Assert.InRange(hPlayer.transform.position.z, -6f - hPlayer._DistanceForwardMax, -6f - hPlayer._DistanceForwardMax + 0.5f);
	}

	[Fact]
	public void JumpLandsAfterAboutASecondAndASwipeInTheAirJumpsAgain()
	{
		PlayerControler hPlayer = StartRun();
		Scene.Swipe(Up);
		float fJumpTime = Time.time;
		Scene.Run(0.5f);
		Assert.True(hPlayer.transform.position.y > 40);
		Assert.True(hPlayer.aPlayer1.GetBool("Jump"));
		Scene.Swipe(Up);
		// The landing effect's clone marks the moment the runner is back on the ground.
		RunUntil(() => GameObject.Find("EffectDuck(Clone)") != null);
		// The landing comes 1.1 to 1.3 seconds after the first swipe, with the second jump in
		// between.
		Assert.InRange(Time.time - fJumpTime, 1.1f, 1.3f);
		Assert.Equal(90f, GameObject.Find("EffectDuck(Clone)").transform.localEulerAngles.x);
		Scene.Run(0.1f);
		Assert.True(hPlayer.transform.position.y > 13);
		Assert.True(hPlayer.aPlayer1.GetBool("Jump1"));
	}

	[Fact]
	public void DuckHalvesTheCollidersFor07Seconds()
	{
		PlayerControler hPlayer = StartRun();
		Transform tFront = GameObject.Find("PlayerFrontCollider").transform;
		float fHeight = tFront.localScale.y;
		// A drag of 20 pixels is under the 50-pixel minimum, so it does nothing.
		Scene.Swipe(Down * 0.2f);
		Assert.False(hPlayer.aPlayer1.GetBool("Duck"));
		Scene.Swipe(Down);
		Assert.True(hPlayer.aPlayer1.GetBool("Duck"));
		Assert.Equal(fHeight / 2, tFront.localScale.y);
		// The colliders are still halved at 0.6 seconds and restored by 0.8, which brackets the
		// 0.7 seconds.
		Scene.Run(0.6f);
		Assert.Equal(fHeight / 2, tFront.localScale.y);
		Scene.Run(0.2f);
		Assert.Equal(fHeight, tFront.localScale.y);
	}

	[Fact]
	public void FallingOffTheStepASwipeDownDivesAndLandsInADuck()
	{
		PlayerControler hPlayer = StartRun();
		RunUntil(() => hPlayer.isInAir());
		// The first moment in the air comes near the step at x 900, where the ground ends.
		Assert.True(hPlayer.transform.position.x > 880);
		Scene.Swipe(Down);
		RunUntil(() => !hPlayer.isInAir());
		// DeepGround's top is at -100, and the runner again stands 4 above it.
		Assert.Equal(-96f, hPlayer.transform.position.y, 3);
		Assert.True(hPlayer.aPlayer1.GetBool("Duck"));
	}

	[Fact]
	public void ASideSwipeInTheTurnWindowTurnsWithoutATrip()
	{
		PlayerControler hPlayer = StartRun();
		// Opens the turn window directly instead of running to the turn node.
		hPlayer._CheckTurn = true;
		Scene.Swipe(Left);
		Assert.Equal(PlayerControler.StrafeDirection.left, hPlayer._TurnDirection);
		Scene.Swipe(Right);
		Assert.Equal(PlayerControler.StrafeDirection.right, hPlayer._TurnDirection);
		Assert.False(hPlayer._IsEvict || hPlayer.aPlayer1.GetBool("Trip"));
	}

	[Fact]
	public void ATripStartsAChaseInWhichASecondSideSwipeIsDeadly()
	{
		PlayerControler hPlayer = StartRun();
		// A shield does not stop the trip: the chase starts and the shield is spent.
		hPlayer.ActiveDefence(true);
		Scene.Swipe(Left);
		Assert.True(hPlayer._IsEvict && hPlayer.aPlayer1.GetBool("Trip"));
		Assert.True(SoundEnemyController.instance._Evict.isPlaying);
		Assert.False(hPlayer._IsDefence);
		// Past _ChaseTime, EnemyController.Update ends the chase through setEvict(false).
		Scene.Run(EnemyController.instance._ChaseTime + 0.1f);
		Assert.False(hPlayer._IsEvict || SoundEnemyController.instance._Evict.isPlaying);
		// The first right swipe trips and starts a new chase; the second one, during that chase,
		// kills.
		Scene.Swipe(Right);
		Scene.Swipe(Right);
		Assert.True(GameController.instance._GameState._IsDie);
		Assert.Equal("EPullPlayer", EnemyController.instance.GetComponentInChildren<Animator>().lastPlayed);
	}

	[Fact]
	public void AHitKillsUnlessInvincibleOrShielded()
	{
		PlayerControler hPlayer = StartRun();
		hPlayer.ActiveUndie(true);
		// Invincibility ignores this hit, the shield then absorbs the next one and is spent, and
		// the third hit kills.
		hPlayer.processStumble();
		Assert.False(GameController.instance._GameState._IsDie);
		hPlayer.ActiveUndie(false);
		hPlayer.ActiveDefence(true);
		hPlayer.processStumble();
		Assert.False(GameController.instance._GameState._IsDie || hPlayer._IsDefence);
		hPlayer.processStumble();
		Assert.True(GameController.instance._GameState._IsDie && hPlayer.aPlayer1.GetBool("Death"));
		// After death, a side swipe no longer trips the runner.
		Scene.Swipe(Left);
		Assert.False(hPlayer._IsEvict);
	}

	[Fact]
	public void FlyRunsAt250WithoutTripsAndLeavesFiveSecondsOfInvincibility()
	{
		PlayerControler hPlayer = StartRun();
		Scene.Run(1.0f);
		float fSpeed = hPlayer.fCurrentWalkSpeed;
		hPlayer.ActiveFly(true);
		Scene.Swipe(Left);
		// Flight runs at 250, and the previous speed comes back when it ends.
		Assert.Equal(250f, hPlayer.fCurrentWalkSpeed);
		Assert.False(hPlayer._IsEvict);
		hPlayer.ActiveFly(false);
		Assert.Equal(fSpeed, hPlayer.fCurrentWalkSpeed);
		// Invincibility lasts 5 seconds from the end of the flight: on at 4.9, off by 5.1.
		Scene.Run(4.9f);
		Assert.True(hPlayer._IsUndie);
		Scene.Run(0.2f);
		Assert.False(hPlayer._IsUndie);
	}

	[Fact]
	public void SaveMeRevivesTheRunnerInvincible()
	{
		PlayerControler hPlayer = StartRun();
		Scene.Swipe(Left);
		// A trip followed by a hit kills the runner; SaveMe then revives it and ends the chase.
		hPlayer.processStumble();
		hPlayer.SaveMe();
		Assert.True(hPlayer._IsUndie && hPlayer.aPlayer1.GetBool("Run"));
		Assert.False(hPlayer._IsEvict);
	}

	[Fact]
	public void AStreamAheadPlaysItsSoundUntilItIsBehind()
	{
		StartRun();
		Assert.False(SoundObstructController.instance.CheckPlayStream());
		// At 4 seconds the stream is playing; by 5 it has stopped.
		Scene.Run(3.0f);
		Assert.True(SoundObstructController.instance.CheckPlayStream());
		Scene.Run(1.0f);
		Assert.False(SoundObstructController.instance.CheckPlayStream());
	}

	[Fact]
	public void SlideLastsAThirdOfASecondAndStrafeHoldsThePosition()
	{
		PlayerControler hPlayer = StartRun();
		hPlayer.SlidePlayer(PlayerControler.StrafeDirection.left);
		// The slide is on at 0.2 seconds and off by 0.32, about a third of a second.
		Scene.Run(0.2f);
		Assert.True(hPlayer.aPlayer1.GetBool("SlideLeft"));
		Scene.Run(0.12f);
		Assert.False(hPlayer.aPlayer1.GetBool("SlideLeft"));
		float fX = hPlayer.transform.position.x;
		hPlayer.strafePlayer(PlayerControler.StrafeDirection.left);
		// Two frames after a strafe, x has not moved; five frames later the runner is moving on
		// and running again.
		Scene.Run(0.04f);
		Assert.Equal(fX, hPlayer.transform.position.x);
		Scene.Run(0.1f);
		Assert.True(hPlayer.transform.position.x > fX && hPlayer.aPlayer1.GetBool("Run"));
	}

	[Fact]
	public void TutorialHintsShowForWhatIsAheadButNotInTutorialMode()
	{
		StartRun();
		Scene.Run(0.1f);
		// Outside tutorial mode, the up and left hints show a tenth of a second after the start.
		Assert.True(TutorialManager.instance._TutoUp.activeSelf && TutorialManager.instance._TutoLeft.activeSelf);
		Scene.Swipe(Up);
		Assert.False(TutorialManager.instance._TutoUp.activeSelf);
		// StartRun rebuilds the scene, so this second run starts fresh, in tutorial mode.
		StartRun(true);
		Scene.Run(0.1f);
		Assert.True(Scene.Hints.TrueForAll(goHint => !goHint.activeSelf));
	}

	[Fact]
	public void SwipesGoByTheLargerAxisOfTheDrag()
	{
		PlayerControler hPlayer = StartRun();
		// An x of 100 outweighs a y of 90, so this drag counts as left and trips; the next one
		// counts as down.
		Scene.Swipe(new Vector3(-100, 90, 0));
		Assert.True(hPlayer._IsEvict);
		hPlayer = StartRun();
		Scene.Swipe(new Vector3(90, -100, 0));
		Assert.True(hPlayer.aPlayer1.GetBool("Duck"));
	}

	[Fact]
	public void CheckPointsWalkThePathAndGoOnPastItsEnd()
	{
		CheckPointsMain hCheckPoints = new GameObject("Path").AddComponent<CheckPointsMain>();
		// Segments are measured without y: the first is 10 long along +x, the second 20 along +z.
		hCheckPoints._CheckPoints = new Vector3[] { new Vector3(0, 0, 0), new Vector3(10, 5, 0), new Vector3(10, 0, 20) };
		// Walking 5 + 10 = 15 uses up the first segment's 10, and 5 goes into the second, giving x
		// 10, z 5 and an angle of 90.
		Assert.Equal(15f, hCheckPoints.SetNextMidPointandRotation(5, 10));
		Assert.Equal(new Vector2(10, 5), hCheckPoints.getCurrentMidPoint());
		Assert.Equal(90f, hCheckPoints.getCurrentAngle(), 3);
		// 40 is past the path's 30, and the loop never leaves the last segment, so the 30 that
		// remain carry on along +z to z 30.
		hCheckPoints.SetNextMidPointandRotation(40, 0);
		Assert.Equal(new Vector2(10, 30), hCheckPoints.getCurrentMidPoint());
		// The walk restarts from segment 0 on each call, so 4 lands in the first segment and the
		// angle is back to 0.
		hCheckPoints.SetNextMidPointandRotation(4, 0);
		Assert.Equal(0f, hCheckPoints.getCurrentAngle(), 3);
	}
}
