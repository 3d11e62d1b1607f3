/*
 * Builds the whole play scene in code and feeds the engine its input. Build first clears the
 * engine and the Hints and Sounds lists, so each call starts from an empty scene with the clock at
 * zero. It then creates the runner's object tree, the singleton controllers, the hints and sounds,
 * and a straight path with ground, two obstacles, a turn node and a stream. Run steps the loop for
 * a span of seconds, and Swipe fakes a press and its release over two frames.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The engine's part: builds in code the scene that Unity would load, with blank placeholders for art,
/// and runs the engine's loop with swipes and tilt as input.
/// </summary>
public class Scene
{
	/// <summary>
	/// These are layer numbers; Build turns each into a one-bit mask for the runner's casts, e.g. 1
	/// &lt;&lt; 8 = 256 for Ground.
	/// </summary>
	public const int Ground = 8, Stream = 9, Obstruct = 10, Node = 11;

	/// <summary>
	/// Hint and Sound fill these lists, which Program's status reads for what is showing or
	/// playing.
	/// </summary>
	public static List<GameObject> Hints = new List<GameObject>();
	public static List<AudioSource> Sounds = new List<AudioSource>();

	public static void Build()
	{
		Engine.Clear();
		Hints.Clear();
		Sounds.Clear();

		GameObject goPlayer = new GameObject("Runner");
		Transform tRotation = Child("PlayerRotation", goPlayer.transform).transform;
		// The Animator sits two levels below the rotation node, so GetComponentInChildren has to
		// search down the tree to reach it.
		Child("Player", Child("PlayerAni", tRotation).transform).AddComponent<Animator>();
		Child("BlobShadowPlane", goPlayer.transform);
		// Left unparented; the tests reach the front collider with GameObject.Find and compare its
		// scale's height of 8 before and after a duck.
		new GameObject("PlayerSidesCollider").transform.localScale = new Vector3(6, 8, 6);
		new GameObject("PlayerFrontCollider").transform.localScale = new Vector3(2, 8, 6);
		goPlayer.AddComponent<SwipeControls>();
		PlayerControler hPlayer = goPlayer.AddComponent<PlayerControler>();
		// Effect objects start hidden, through Placeholder.
		hPlayer._Duck = Placeholder("Duck");
		hPlayer._UnDie = Placeholder("UnDie");
		hPlayer._Defence = Placeholder("Defence");
		hPlayer._Magnet = Placeholder("Magnet");
		hPlayer._Fly = Placeholder("Fly");
		Child("FlyAngle", hPlayer._Fly.transform).AddComponent<Animation>();
		hPlayer._EffectDuck = Placeholder("EffectDuck");
		hPlayer._LayerMask = 1 << Ground;
		hPlayer._MapStream = 1 << Stream;
		hPlayer._LayerObstruct = 1 << Obstruct;
		hPlayer._LayerNodeDie = 1 << Node;
		hPlayer._SpeedFoward = 20.0f;
		hPlayer._SpeedPlayerToward = 0.1f;
		hPlayer._SpeedRotationDefaul = 5.0f;

		new GameObject("GameController").AddComponent<GameController>();
		// The path runs along +x at z -6 from x -100, where the tests find the runner after the
		// start; past x 3000 it goes on along the same direction.
		new GameObject("CheckPointsMain").AddComponent<CheckPointsMain>()._CheckPoints = new Vector3[] { new Vector3(-100, 0, -6), new Vector3(3000, 0, -6) };
		SoundPlayerControler hSoundPlayer = new GameObject("SoundPlayer").AddComponent<SoundPlayerControler>();
		hSoundPlayer._Run = Sound("Run");
		hSoundPlayer._Jump = Sound("Jump");
		hSoundPlayer._Duck = Sound("Duck");
		hSoundPlayer._Hurt = Sound("Hurt");
		new GameObject("SoundEnemy").AddComponent<SoundEnemyController>()._Evict = Sound("Evict");
		new GameObject("SoundObstruct").AddComponent<SoundObstructController>()._Stream = Sound("Stream");
		Child("EnemyAni", new GameObject("Enemy").AddComponent<EnemyController>().transform).AddComponent<Animator>();
		new GameObject("Camera").AddComponent<CameraController1>();
		new GameObject("Powerups").AddComponent<PowerupsMainController>();
		TutorialManager hTuto = new GameObject("Tutorial").AddComponent<TutorialManager>();
		hTuto._TutoUp = Hint("up");
		hTuto._TutoDown = Hint("down");
		hTuto._TutoLeft = Hint("left");
		hTuto._TutoRight = Hint("right");
		hTuto._TutoTurn = Hint("turn");

		// The track: ground 8 below the path up to x 900, then a step down to -100, out of the ground ray's reach.
		GameObject goPatch = new GameObject("Patch");
		goPatch.AddComponent<MapScripts>()._MapType = MapScripts.MapType.Ro_TL;
		new GameObject("Patches").AddComponent<PatchesRandomizer>().goCurrentPatch = goPatch;
		// The box spans x -200 to 900 and has its top at y 8; the tests expect the runner 4 above
		// it, at y 12.
		Box("Ground", Ground, new Vector3(350, 0, -6), new Vector3(1100, 16, 80));
		// The box spans x 900 to 2900 with its top at y -100, so after the step the runner lands
		// at y -96.
		Box("DeepGround", Ground, new Vector3(1900, -108, -6), new Vector3(2000, 16, 80));
		// The box covers x 98 to 102, y 7 to 13 and z -26 to 14, across the path at z -6.
		Box("JumpObstacle", Obstruct, new Vector3(100, 10, -6), new Vector3(4, 6, 40)).AddComponent<ObstacleScript>()._Action = ObstacleScript.Action.Jump;
		Box("DuckObstacle", Obstruct, new Vector3(400, 10, -6), new Vector3(4, 6, 40)).AddComponent<ObstacleScript>()._Action = ObstacleScript.Action.Down;
		Box("TurnNode", Node, new Vector3(150, 10, -6), new Vector3(4, 6, 40));
		// The box covers x 580 to 620, just below the ground's top.
		Box("Stream", Stream, new Vector3(600, 8, -6), new Vector3(40, 2, 40));
	}

	private static GameObject Child(string name, Transform tParent)
	{
		// The child is made at the origin and parented afterwards, so it ends up at its parent's
		// position with no offset.
		GameObject goChild = new GameObject(name);
		goChild.transform.parent = tParent;
		return goChild;
	}

	private static GameObject Placeholder(string name)
	{
		GameObject goPlaceholder = new GameObject(name);
		// While inactive, the engine's loop skips the object's behaviours and those of its
		// children, and GameObject.Find does not return it.
		goPlaceholder.SetActive(false);
		return goPlaceholder;
	}

	private static GameObject Hint(string name)
	{
		GameObject goHint = Placeholder(name);
		Hints.Add(goHint);
		return goHint;
	}

	private static AudioSource Sound(string name)
	{
		// Sound sources start stopped; Program lists them by this object name while they play.
		AudioSource hSound = new GameObject(name).AddComponent<AudioSource>();
		Sounds.Add(hSound);
		return hSound;
	}

	private static GameObject Box(string name, int layer, Vector3 v3Position, Vector3 v3Size)
	{
		GameObject goBox = new GameObject(name);
		goBox.layer = layer;
		goBox.transform.position = v3Position;
		// The size is the full extent, centred on the position, so a box covers its position plus
		// or minus half its size on each axis.
		goBox.AddComponent<BoxCollider>().size = v3Size;
		return goBox;
	}

	/// <summary>
	/// Runs the engine's loop for this many seconds.
	/// </summary>
	public static void Run(float seconds)
	{
		// The count rounds to whole frames: 1 second at 0.02 gives 50 frames, 0.1 gives 5, and
		// anything under 0.01 gives none.
		for (int i = 0; i < (int)(seconds / Time.fixedDeltaTime + 0.5f); i++)
			Engine.Frame();
	}

	/// <summary>
	/// A press, then its release moved by v3Drag in pixels on the next frame.
	/// </summary>
	public static void Swipe(Vector3 v3Drag)
	{
		// Each swipe starts from the same point, so only v3Drag decides its direction and length.
		Input.mousePosition = new Vector3(400, 300, 0);
		Input.mouseButtonDown = true;
		// The press and the release must fall in separate frames: Frame clears both flags at its
		// end, and SwipeControls records the start on the press frame.
		Engine.Frame();
		// The mouse stays at the release point until the next Swipe moves it back.
		Input.mousePosition += v3Drag;
		Input.mouseButtonUp = true;
		Engine.Frame();
	}
}
