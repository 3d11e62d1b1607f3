/*
 * Moves a runner character along a path supplied by CheckPointsMain, one physics step at a time.
 * Forward speed eases toward a rising walk speed, the distance along the path advances, a sideways
 * offset comes from device tilt, and a downward linecast finds the ground height. Jumps, falls and
 * dives integrate a vertical velocity, while ducks, trips, slides and the fly, undie, defence and
 * evict states switch Animator bools, objects and collider scales. Update reads swipes and queues
 * a jump or duck that cannot start yet, and FixedUpdate acts on the jump flag. Nothing moves until
 * StartGame's delayed setup sets _Active, and a once-a-second coroutine looks ahead for obstacles
 * to show tutorial prompts.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// This class controls the players movements
/// along with the animation and SFX
/// </summary>
public class PlayerControler : MonoBehaviour
{
	/// <summary>
	/// Assigned in Awake, so other scripts can read it from their Start.
	/// </summary>
	public static PlayerControler instance;

	/// <summary>
	/// Picks the jump animation for successive jumps: 1 sets Jump, 2 sets Jump1, 3 sets Jump2 and
	/// wraps back to 0.
	/// </summary>
	private int count;
	/// <summary>
	/// _LayerMask is used by the ground linecast, _MapStream by the stream sound casts, and
	/// _LayerObstruct and _LayerNodeDie by the tutorial look-ahead casts.
	/// </summary>
	public  LayerMask _LayerMask, _MapStream, _LayerObstruct, _LayerNodeDie;
	public Text _Text;
	public bool 		isDuck;

	public GameObject _UnDie,_Defence,_Magnet,_Fly;
	public GameObject _Duck;
	public Transform _Rotation;
	public InputField _input,_input1;

	private Transform  tPlayer;
	public Animator  aPlayer1;

	private Transform tPlayerSidesCollider;
	private Transform tFrontCollider;

	private Vector3 v3FrontColliderDefaultScale;
	private Vector3 v3SidesColliderDefaultScale;



	private Transform tBlobShadowPlane;
	/// <summary>
	/// Refreshed from the checkpoints on every SetTransform, and returned by
	/// getCurrentPlayerRotation.
	/// </summary>
	private float fCurrentAngle;
	private CheckPointsMain hCheckPointsMain;
	private Transform tPlayerRotation;

	/// <summary>
	/// Vertical position while airborne. It is seeded from the player's y when a jump or fall
	/// starts, then integrated each step.
	/// </summary>
	private float fCurrentHeight;



	/// <summary>
	/// Hold the current Y of the contact Point
	/// </summary>
	public float fContactPointY;



	/// <summary>
	/// Kept within plus or minus fJumpPush by both height integrators.
	/// </summary>
	private float fCurrentUpwardVelocity;
	//Horizontal distance of the players
	private float fHorizontalDistance;

	/// <summary>
	/// Path direction; rotated 90 degrees, it gives the sideways axis for the tilt offset.
	/// </summary>
	private Vector3 CurrentDirection;

	/// <summary>
	/// True whenever the player is off the ground, whether jumping or falling off an edge. Both
	/// landing paths clear it.
	/// </summary>
	private bool bInAir;
	private bool bJumpFlag; //Setting the Jump Velocity

	private bool bInTrip;
	/// <summary>
	/// Set only by a swipe jump, never by walking off an edge. It is cleared on landing.
	/// </summary>
	public  bool  bInJump;
	private bool bInDuck;
	/// <summary>
	/// Set by a duck swipe while falling without a jump; it switches SetTransform to the faster
	/// dive integration.
	/// </summary>
	private bool bDiveFlag;
	/// <summary>
	/// Set when a jump starts and cleared on the first grounded step, which re-arms
	/// JumpAnimationFirstTime.
	/// </summary>
	private bool bExecuteLand;
	/// <summary>
	/// Ground hit from the previous SetTransform. Its point is the origin of the stream and
	/// tutorial casts, and its normal tilts the shadow.
	/// </summary>
	private RaycastHit hitInfo;

	private RaycastHit hitObstruct;
	private bool bGroundhit;
	private float fForwardAccleration; //The Accleration to get from currentSpeed to WalkSpeed

	public float fCurrentWalkAccleration = 100.0f;

	public float fCurrentWalkSpeed;
	/// <summary>
	/// Distance per physics step, which is walk speed times fixedDeltaTime, eased by
	/// setForwardSpeed and fed to SetNextMidPointandRotation.
	/// </summary>
	private float fCurrentForwardSpeed;
	/// <summary>
	/// Last walk speed before flying forces 250; ActiveFly restores it when flying ends.
	/// </summary>
	private float fTempWalkSpeed;

	/// <summary>
	/// At the default 100 per second acceleration, the ramp from 150 to 230 takes about 0.8 s.
	/// </summary>
	public  float fStartingWalkSpeed=150.0f, fEndingWalkSpeed=230.0f;
	private float fJumpForwardFactor; //... increase player forwardSpeed on Jump

	private bool bMouseReleased = true;

	private bool bDirectionQueueFlag; //Check for Swipe Queued up flag
	/// <summary>
	/// The swipe waiting for its conditions; only Jump and Duck are acted on.
	/// </summary>
	private SwipeControls.SwipeDirection directionQueue;
	//SwipeControlScript object to use the public functions.
	private SwipeControls swipeLogic;

	/// <summary>
	/// bControlsEnabled gates swipe handling in Update. swipeControlsEnabled allows left and right
	/// swipes and selects the tilt branch of calculateHorizontalPosition.
	/// </summary>
	private bool bControlsEnabled = true, swipeControlsEnabled = true;

/// <summary>
/// _DistanceForward is the tilt-driven sideways offset. _SpeedPlayerToward scales the z correction
/// in SetTransform.
/// </summary>
public float 		_DistanceForward, _DistanceForwardMax = 15.0f, _SpeedPlayerToward, _SpeedFoward = 1f;

/// <summary>
/// When true, left and right swipes choose _TurnDirection instead of tripping the player.
/// </summary>
public bool 		_CheckTurn;
public StrafeDirection _TurnDirection;
/// <summary>
/// While true, SetTransform returns at once, so the player holds still on the path.
/// </summary>
private bool 		_IsStrafe;

/// <summary>
/// Starting upward velocity of a jump, and the bound on vertical speed either way.
/// </summary>
private float 		fJumpPush=30.0f;
/// <summary>
/// Passed into and returned from SetNextMidPointandRotation. It is reset to 0 at game start and set
/// to 100 by SaveMe.
/// </summary>
private float 		fCurrentDistanceOnPath=19.0f;
/// <summary>
/// Makes the jump or fly animation bools get set once per airborne period instead of every step.
/// </summary>
private bool 		JumpAnimationFirstTime = true;

private GameController 			_GameController;


public bool 		_IsDefence,_IsEvict,_IsFly,_IsUndie;

public float  _SpeedRotationDefaul ;
public GameObject _EffectDuck;
private float  	  _SpeedRotation;

private SoundPlayerControler _SoundPlayer;
private SoundEnemyController _SoundEnemyController;
	//Sound Obstruct
private SoundObstructController _SoundObstruct;
private EnemyController _EnemyController;
/// <summary>
/// Gates both Update and FixedUpdate; it is set by waitStart and cleared by OverGame.
/// </summary>
private bool _Active;

	/// <summary>
	/// An Enum persisting 3 sides of Player
	/// </summary>
public enum StrafeDirection
{
	left,
	right,
	straight,
}
private CameraController1 _cameraController;
private PatchesRandomizer _PatchesRandom;
private TutorialManager _Tuto;
    /// <summary>
    /// Gravity for normal jumps and falls: a 30 push peaks after 30 / 50 = 0.6 s.
    /// </summary>
    private float getAccleration()
    {
            return 50.0f;
    }



private void Awake()
{
 	instance = this; 
}
/// <summary>
/// Looks up child objects by hierarchy path and saves the collider scales, which duckPlayer halves
/// and the duck end restores.
/// </summary>
void Start()
{
	_GameController = GameController.instance;
	tPlayer = this.transform;

	tPlayerRotation = this.transform.Find("PlayerRotation");
	aPlayer1 = this.transform.Find("PlayerRotation/PlayerAni/Player").GetComponent<Animator>();
	tBlobShadowPlane = this.transform.Find("BlobShadowPlane");
	tPlayerSidesCollider = GameObject.Find("PlayerSidesCollider").transform;
	tFrontCollider = GameObject.Find("PlayerFrontCollider").transform;
	v3FrontColliderDefaultScale = tFrontCollider.localScale;
	v3SidesColliderDefaultScale = tPlayerSidesCollider.localScale;
	hCheckPointsMain = CheckPointsMain.instance;
	fCurrentWalkSpeed = fStartingWalkSpeed;
	fTempWalkSpeed = fStartingWalkSpeed;

	fCurrentDistanceOnPath = 0;

	bDirectionQueueFlag=false;
	bMouseReleased = false;
	directionQueue = SwipeControls.SwipeDirection.Null;
	swipeLogic = this.gameObject.GetComponent<SwipeControls>();
	_SoundPlayer = SoundPlayerControler.instance;
	_SoundEnemyController = SoundEnemyController.instance;
	_SoundObstruct = SoundObstructController.instance;
  	_EnemyController = EnemyController.instance;
	_cameraController = CameraController1.instance;
	_PatchesRandom = PatchesRandomizer.instance;
	_Tuto = TutorialManager.instance;
	
	StartCoroutine (waitUpdate ());

}
/// <summary>
/// Runs for the object's lifetime, calling ActiveTuto once per second.
/// </summary>
private IEnumerator waitUpdate()
{
	while (true) {
		
		yield return new  WaitForSeconds (1.0f);
		ActiveTuto ();
	}
		
}

public void StartGame()
{	
	// Six units behind the x where waitStart places the player a second later.
	this.transform.position = new Vector3(-106, 12, -6);
	this.gameObject.GetComponentInChildren<Animator>().Play("Empty");
	StartCoroutine (waitStart());
}

/// <summary>
/// Resets state and power-ups before setting _Active, so the first physics step starts with fresh
/// speeds and path distance.
/// </summary>
private IEnumerator waitStart()
{	
	yield return new WaitForSeconds (1.0f);
	transform.position =new Vector3(-100, 12, -6);
	RunPlayer ();
	_TurnDirection = StrafeDirection.straight;
	fCurrentDistanceOnPath = 0;
	fCurrentWalkSpeed = fStartingWalkSpeed;
	fTempWalkSpeed = fStartingWalkSpeed;
	_SpeedRotation = _SpeedRotationDefaul;
	setEvict (false);
	ActiveDefence (false);
	ActiveFly (false);
	ActiveUndie (false);
	_Active = true;
}

public void OverGame()
{
	_Active = false;
}
/// <summary>
/// typeDie 1 plays the death animation and hurt sound. Any other value hides the duck effect too
/// and plays the enemy pull animations at reduced speed.
/// </summary>
public void Die(int typeDie)
{
	_Tuto.GameOver();
	if( typeDie == 1)
	{
		_Duck.SetActive (false);
		aPlayer1.SetBool("Death", true);
		aPlayer1.SetBool("Run",false); 
		_SoundPlayer.PlayHurt (true);
	}
	else
	{
		aPlayer1.SetBool("Fly", true);
		aPlayer1.SetBool("Run",false); 
		_EnemyController.PullPlayer();
		Animator _Enemy = _EnemyController.gameObject.GetComponentInChildren<Animator>();
		_Enemy.Play("EPullPlayer");
		_Enemy.speed = 0.5f;
		Animator _Player = this.gameObject.GetComponentInChildren<Animator>();
		_Player.Play("PullPlayer");
		_Player.speed = 0.8f;
	}
}
void Update()
{
	if (!_Active || !_GameController._GameState._GameActive)
		return;
	if(bControlsEnabled)
			SwipeMovementControl();	
}

/// <summary>
/// setForwardSpeed runs before SetTransform so the path advance uses this step's speed. setShadow
/// runs after it, so the shadow follows the new position.
/// </summary>
void FixedUpdate()
{
	if (!_Active || !_GameController._GameState._GameActive)
		return;
	setForwardSpeed ();
	SetTransform ();

	setShadow();
	// Falls that started without a jump never set bExecuteLand, so they leave
	// JumpAnimationFirstTime as it was.
	if(bInAir == false)
	{
		if(bExecuteLand)
		{
			bExecuteLand = false;
			JumpAnimationFirstTime=true;
		}
	}
	else if(JumpAnimationFirstTime == true )
	{
	    if(_IsFly == true)
		{
			JumpAnimationFirstTime=false;
			bInDuck=false;
			_Duck.SetActive (false);
			aPlayer1.SetBool("Fly",true); 
			aPlayer1.SetBool("Run",false);
		}
	    else if(bInJump == true ) 
	    {
		// For example, the third jump sets Jump2 and resets count, so the fourth uses Jump again.
		count ++;
		JumpAnimationFirstTime=false;
		bInDuck=false;
		_Duck.SetActive (false);
		if (count == 1) 
		{
				aPlayer1.SetBool("Jump",true);
				aPlayer1.SetBool("Run",false);
				Debug.Log ("count1");
		} else if (count == 2) 
		{
				aPlayer1.SetBool("Jump1",true);
				aPlayer1.SetBool("Run",false);
				Debug.Log ("count2");
		} else if (count == 3) 
		{
				aPlayer1.SetBool("Jump2",true);
				aPlayer1.SetBool("Run",false);
				Debug.Log ("count3");
				count = 0;
		}	
	    }
			
	}
	
		
	// The jump requested in Update starts here on the next physics step, rising from the current
	// y.
	if(bJumpFlag == true)
	{
		 
		bJumpFlag = false;
		bExecuteLand = true;
		bInJump=true;
		bInAir = true;
		fCurrentUpwardVelocity = fJumpPush;
		fCurrentHeight = tPlayer.position.y;
	}
	// Flying pins the speed at 250 without touching fTempWalkSpeed. Otherwise the ramp may
	// overshoot the cap by one step: with a 0.02 s step, 229.5 becomes 231.5.
	if(_IsFly == true)
	{
		fCurrentWalkSpeed = 250f;
	}
	else if(fCurrentWalkSpeed < fEndingWalkSpeed )
	{
		fCurrentWalkSpeed += fCurrentWalkAccleration * Time.fixedDeltaTime;
		fTempWalkSpeed = fCurrentWalkSpeed;
	}
	
		
}

/// <summary>
/// Starts or stops the evict sound. Turning evict on also starts the enemy chase timer and resets
/// the power-ups.
/// </summary>
public void setEvict(bool isEvict)
{
	_SoundEnemyController.PlayEvict (isEvict);
	_IsEvict = isEvict;
	if (isEvict) {
		_EnemyController.setChaseTimeStart();
		PowerupsMainController.instance.ResetPower();
	}
}
public void SetTransform()
{	
	if (_IsStrafe == true) 
	{
		return;
	}
	
	// Casts 300 units toward -x from the previous step's ground point; a hit there stops the
	// stream sound.
	bool hit1 = Physics.Linecast (hitInfo.point, new Vector3 (hitInfo.point.x - 300, hitInfo.point.y, hitInfo.point.z), out hitObstruct, _MapStream);
 

    if (hit1 == true)
    {
		_SoundObstruct.PlayStream (false);
    }

	// A hit toward +x starts the stream sound if it is not already playing. If both casts hit, the
	// sound is stopped and then started again in the same step.
	bool hit2 = Physics.Linecast (hitInfo.point, new Vector3 (hitInfo.point.x + 300, hitInfo.point.y, hitInfo.point.z), out hitObstruct, _MapStream);
	if (hit2 == true && _SoundObstruct.CheckPlayStream()==false)
	{
		_SoundObstruct.PlayStream (true);
	}

	
	
	fCurrentAngle = hCheckPointsMain.getCurrentAngle();

	tPlayerRotation.localEulerAngles = Helper.SetTransformY(tPlayerRotation.localEulerAngles, -fCurrentAngle);
	
	// Moves the path position forward by this step's distance and returns the new total.
	fCurrentDistanceOnPath = hCheckPointsMain.SetNextMidPointandRotation(fCurrentDistanceOnPath, fCurrentForwardSpeed);
	Vector3 v3HorizontalPosition = calculateHorizontalPosition(_DistanceForward);
	
	// Casts from 20 above to 100 below the target point, so ground lower than that counts as no
	// ground.
	bGroundhit = Physics.Linecast (v3HorizontalPosition + new Vector3(0, 20, 0), v3HorizontalPosition + new Vector3 (0, -100, 0), out hitInfo, _LayerMask);
	CurrentDirection = hCheckPointsMain.getCurrentDirection();

	if (bGroundhit && !(_GameController._GameState._IsDie))
	{
		// The player stands 4 units above the hit point.
		fContactPointY = hitInfo.point.y+4.0f;
		
	}
	
	else 
	{	
		// With no ground, or once dead, the contact height becomes a far sentinel, so the fall
		// never lands. A fall starts from zero velocity at the current y.
		fContactPointY = -10000f;
		if(!bInAir)
		{ 
			bInAir = true;
			fCurrentUpwardVelocity = 0.0f;
			fCurrentHeight = tPlayer.position.y;
		}
		
	}

	if(bInAir == false )
		v3HorizontalPosition.y = fContactPointY;
	else 
	{
		if(bDiveFlag == true)
		{
			setCurrentDiveHeight();
			v3HorizontalPosition.y = fCurrentHeight;
		}
		else
		{
			setCurrentJumpHeight();
			v3HorizontalPosition.y = fCurrentHeight;
		}
	}

	
	// Applies x and y directly. z moves only a fraction of the gap, in local space: a gap of 10
	// with _SpeedPlayerToward 0.5 moves 5.
	tPlayer.position = new Vector3(v3HorizontalPosition.x, v3HorizontalPosition.y, tPlayer.position.z);
	
	Vector3 v3OffTrackAdjustedPosition = new Vector3(0, 0, v3HorizontalPosition.z - tPlayer.position.z);
	
	tPlayer.Translate(v3OffTrackAdjustedPosition * _SpeedPlayerToward);
	
	

}
/// <summary>
/// Returns a default hit with a null collider when nothing is found.
/// </summary>
private RaycastHit hitLayerObstruct()
{
	RaycastHit hitResult;
	Physics.Linecast (hitInfo.point, new Vector3 (hitInfo.point.x + 300, hitInfo.point.y, hitInfo.point.z), out hitResult, _LayerObstruct);
	return hitResult;
}

private RaycastHit hitLayerNodeDie()
{
	RaycastHit hitResult;
	Physics.Linecast (hitInfo.point, new Vector3 (hitInfo.point.x + 300, hitInfo.point.y, hitInfo.point.z), out hitResult, _LayerNodeDie);
	return hitResult;
}
/// <summary>
/// Skipped during a tutorial, while the game is inactive, or during a duck or jump. An obstacle
/// ahead prompts up or down by its Action, and a node-die hit prompts a turn chosen by the current
/// patch's map type.
/// </summary>
private void ActiveTuto()
{
	
	if (_Tuto._isTuto||!_GameController._GameState._GameActive || bInDuck || bInJump)
		return;

	RaycastHit obstructHit = hitLayerObstruct ();
	if (obstructHit.collider != null) {
		ObstacleScript _obstacleScript = obstructHit.collider.gameObject.GetComponent<ObstacleScript> ();
		if (_obstacleScript._Action == ObstacleScript.Action.Jump) {
		
				_Tuto.TutoUp (true);
		}
		if (_obstacleScript._Action == ObstacleScript.Action.Down )
		{
				_Tuto.TutoDown (true);
		}
	}


	if (hitLayerNodeDie ().collider != null) {
		MapScripts _MapScripts = _PatchesRandom.goCurrentPatch.GetComponent<MapScripts> ();
		if (_MapScripts._MapType == MapScripts.MapType.Ro_TL) {
			_Tuto.TutoLeft (true);
		} else if (_MapScripts._MapType == MapScripts.MapType.Ro_TR) {
			_Tuto.TutoRight (true);	
		} else {
			_Tuto.TutoTurn(true);
		}
	}


}
/// <summary>
/// Computes the Jump/Fall height of player based on his current velocity.
/// </summary>
private void setCurrentJumpHeight()
{
	// With a 0.02 s step, a 30 push drops to 29 and the height rises 29 × 0.02 / 0.24 ≈ 2.4. The
	// whole arc peaks about 37.5 units up.
	fCurrentUpwardVelocity -= Time.fixedDeltaTime * getAccleration();
	fCurrentUpwardVelocity = Mathf.Clamp(fCurrentUpwardVelocity, -fJumpPush, fJumpPush);
	fCurrentHeight += fCurrentUpwardVelocity * (Time.fixedDeltaTime/0.24f);
	
	// Landing clears both air flags. Only a normal landing restarts the run and spawns the landing
	// effect below the feet.
	if(fCurrentHeight < fContactPointY )
	{
		fCurrentHeight = fContactPointY;
		bInAir = false;
		bInJump=false;
			
		if (bDiveFlag || _IsFly == true)
			return;
		RunPlayer();

		Vector3 pos = new Vector3(transform.position.x+10,fContactPointY-3,transform.position.z);
		Instantiate(_EffectDuck,pos,Quaternion.Euler(90f,0f,0f));
		

	}
}

private void SwipeMovementControl()
{
	
	
	// Queued actions run once allowed: a jump when grounded, a duck when not ducking, jumping or
	// flying.
	if(bDirectionQueueFlag == true)
	{
		if(bInAir == false && directionQueue == SwipeControls.SwipeDirection.Jump)
		{
			_SoundPlayer.PlayJump(true);
			bJumpFlag = true;
			bDirectionQueueFlag = false;
		}
		if(directionQueue == SwipeControls.SwipeDirection.Duck && bInDuck == false && bInJump == false && _IsFly == false)
		{
			duckPlayer();
			bDirectionQueueFlag=false;
		}
	}
	
		
		// Normalising keeps the tilt x within -1 to 1, so the offset never exceeds _SpeedFoward
		// before the clamp.
		Vector3 dir = Input.acceleration;
		if (dir.sqrMagnitude > 1)
			dir.Normalize();
		_DistanceForward = _SpeedFoward * dir.x;
		_DistanceForward = Mathf.Clamp(_DistanceForward, -_DistanceForwardMax - 1.0f, _DistanceForwardMax  + 1.0f);



	SwipeControls.SwipeDirection _swipeDirection = swipeLogic.getSwipeDirection();

	// New swipes are ignored after death and while the camera is in pursuit.
	if ((_swipeDirection != SwipeControls.SwipeDirection.Null) && !(_GameController._GameState._IsDie)&& !(_cameraController._isTargetPursuit))
	{
		
		bMouseReleased = false;
		if(_swipeDirection == SwipeControls.SwipeDirection.Jump)
		{


			if (_Tuto._isUpActive)
				_Tuto.TutoUp (false);
			// A grounded jump starts on the next physics step; in the air it is queued until
			// landing.
			if(bInAir == false)
			{
				_SoundPlayer.PlayJump(true);
				bJumpFlag = true;
			}
			if(bInAir == true)
			{
				bDirectionQueueFlag = true;
				directionQueue = SwipeControls.SwipeDirection.Jump;
			}
		}

		// Off a turn point, a sideways swipe trips the player, which also starts evict. A second
		// one while evicted reports obstacle type 2.
		if (_swipeDirection == SwipeControls.SwipeDirection.Right && swipeControlsEnabled)
		{
	
				if(_CheckTurn)
				{
					_TurnDirection = StrafeDirection.right;
				}
				else if (_IsFly != true )
				{

				    if (_IsEvict == true)
				    {
					    _GameController.collidedWithObstacle(2);
				    }
				    else
				    {	
					TripPlayer();
				    }		
				}
			
		}
		

		if (_swipeDirection == SwipeControls.SwipeDirection.Left && swipeControlsEnabled)
		{
				if(_CheckTurn)
				{
					_TurnDirection = StrafeDirection.left;
				}

				else if (_IsFly != true )
				{


				    if (_IsEvict == true)
				    {
					    _GameController.collidedWithObstacle(2);
				    }
				    else
				    {
					TripPlayer();
				    }	
				}
		}

		// A duck while ducking or jumping is queued. A duck while grounded and idle ducks now. A
		// duck while falling without a jump starts a dive.
		if(_swipeDirection == SwipeControls.SwipeDirection.Duck && bInDuck==true  && _IsFly==false)
		{
			bDirectionQueueFlag=true;
			directionQueue=SwipeControls.SwipeDirection.Duck;
		}
		if(_swipeDirection == SwipeControls.SwipeDirection.Duck && bInJump==true  && _IsFly==false)
		{
				bDirectionQueueFlag=true;
				directionQueue=SwipeControls.SwipeDirection.Duck;
		}
		if(_swipeDirection == SwipeControls.SwipeDirection.Duck && bInAir==false && bInJump==false && bInDuck==false && _IsFly==false )
		{
			duckPlayer();
		}
		if(_swipeDirection == SwipeControls.SwipeDirection.Duck && bInAir==true&& bInJump==false && bInDuck==false && _IsFly==false)
		{
				bDiveFlag=true;
		}
	}
	
	if(Input.GetMouseButtonUp(0))
		bMouseReleased = true;
	
	
	//Back to Walk from Duck.
	if(isPlayingDuck() == false && bInDuck == true)
	{
		tPlayerRotation.localEulerAngles  = new Vector3(tPlayerRotation.localEulerAngles.x, tPlayerRotation.localEulerAngles.y, 0);
		tBlobShadowPlane.localPosition = new Vector3(0.0f, tBlobShadowPlane.localPosition.y, tBlobShadowPlane.localPosition.z);
		bInDuck = false;
		_Duck.SetActive (false);
		tFrontCollider.localScale = v3FrontColliderDefaultScale;
		tPlayerSidesCollider.localScale = v3SidesColliderDefaultScale;
		if (bDiveFlag || _IsFly == true)
			return;
		aPlayer1.SetBool("Run", true);
		
    }
	
	// TripFalse clears the Trip bool after 0.3 s; this clears the trip flag.
	if(isPlayingTrip() == false && bInTrip == true ) 
	{	
		bInTrip = false;
		aPlayer1.SetBool("Run",true);
	}

}

private void duckPlayer()
{

	if (_Tuto._isDownActive)
		_Tuto.TutoDown (false);

	_SoundPlayer.PlayDuck (true);
	bInDuck=true;
	aPlayer1.SetBool("Duck",true); 
	aPlayer1.SetBool("Run",false);
	aPlayer1.SetBool("Jump",false);
	// Ends the duck animation after 0.7 s, and the check in SwipeMovementControl then restores the
	// colliders.
	Invoke("DuckFalse",0.7f);
	_Duck.SetActive (true);
	// The colliders are halved while ducking and restored to the saved scales when the duck ends.
	tFrontCollider.localScale = v3FrontColliderDefaultScale/2;
	tPlayerSidesCollider.localScale = v3SidesColliderDefaultScale/2;
}
public void DuckFalse()
{
	aPlayer1.SetBool("Duck", false);
}

public void TripPlayer()
{

	_SoundPlayer.PlayHurt(true);
	// The trip ends when TripFalse clears the bool 0.3 s later.
	bInTrip = true;
	aPlayer1.SetBool("Trip",true);
	Invoke("TripFalse",0.3f);
	// Evict on here means the next trip becomes a collision.
	setEvict (true);
}

public void TripFalse()
{
	aPlayer1.SetBool("Trip", false);
	aPlayer1.SetBool("Run",true);
}

private bool isPlayingDuck()
{
	
		if(aPlayer1.GetBool("Duck") == true)
		{
			return true;
		}
	return false;
}
private bool isPlayingTrip()
{
	
		if(aPlayer1.GetBool("Trip") == true)
			return true;
	return false;
}
public void SlidePlayer(StrafeDirection _dir)
{
	// Left plays SlideLeft; any other value, straight included, plays SlideRight.
	string nameAnimation = _dir == StrafeDirection.left ? "SlideLeft" : "SlideRight";
	
	aPlayer1.SetBool(nameAnimation,true);
	Invoke("SlideFalse",0.3f);
	
}
public void SlideFalse()
{
	aPlayer1.SetBool ("SlideLeft", false);
	aPlayer1.SetBool ("SlideRight", false);
}
public bool isPlayingSlide()
{
	
	if(aPlayer1.GetBool("SlideLeft") == true || aPlayer1.GetBool("SlideRight") == true)
	{
		return true;
	}
	
	return false;
}

public void strafePlayer(StrafeDirection strafeDirection)
{
	
	// Holds the player still in SetTransform for 0.05 s. WaitFinishStrafe then restarts the run
	// unless flying.
	_IsStrafe = true;
	aPlayer1.SetBool("Run",false);
	StartCoroutine (WaitFinishStrafe (0.05f));
	
}
private IEnumerator WaitFinishStrafe(float seconds)
{
	yield return new WaitForSeconds (seconds);
	_IsStrafe = false;
	if (!_IsFly)
		RunPlayer ();
}
/// <summary>
/// Computes the dive height of player based on his current velocity.
/// </summary>
private void setCurrentDiveHeight()
{
	
	
	// Dive gravity is 2000 with no 0.24 divisor. From rest with a 0.02 s step, velocity hits -40,
	// is clamped to -30, and the player drops 0.6 per step. Landing goes straight into a duck.
	fCurrentUpwardVelocity -= Time.fixedDeltaTime * 2000.0f;
	fCurrentUpwardVelocity = Mathf.Clamp(fCurrentUpwardVelocity, -fJumpPush, fJumpPush);
	fCurrentHeight += fCurrentUpwardVelocity * Time.fixedDeltaTime;
	
	if(fCurrentHeight <= fContactPointY )
	{
		fCurrentHeight = fContactPointY;
		bInAir = false;
		bInJump=false;
		duckPlayer();
		bDiveFlag = false;
	}
}

private Vector3 calculateHorizontalPosition(float iStrafeDirection)
{
	// The offset is the negated tilt clamped to plus or minus _DistanceForwardMax, laid along the
	// path's sideways axis from the midpoint. The y is a placeholder that SetTransform replaces.
	if (swipeControlsEnabled)
	{
		Vector2 hlPlane = rotateAlongZAxis (new Vector2 (CurrentDirection.x, CurrentDirection.z), 90.0f);
		hlPlane.Normalize ();
		fHorizontalDistance = -_DistanceForward  ;
	
		fHorizontalDistance = Mathf.Clamp(fHorizontalDistance, -_DistanceForwardMax , _DistanceForwardMax);
		
		Vector2 v2MidPoint = hCheckPointsMain.getCurrentMidPoint() + hlPlane * fHorizontalDistance;
		
		return new Vector3(v2MidPoint.x, tPlayerRotation.position.y, v2MidPoint.y);
	}
	else
	{
	   	
		// Without swipe controls, the offset is eased twice per call toward 40 units per unit of
		// input. The easing factor grows with forward speed.
		fHorizontalDistance = Mathf.Lerp(fHorizontalDistance, -iStrafeDirection * 40, 0.05f * fCurrentForwardSpeed);
	    
		Vector2 hlPlane = rotateAlongZAxis(new Vector2(CurrentDirection.x, CurrentDirection.z), 90.0f);
		hlPlane.Normalize();
    	
		fHorizontalDistance = Mathf.Lerp(fHorizontalDistance, -iStrafeDirection * 40, 0.05f * fCurrentForwardSpeed);
		
		Vector2 v2MidPoint = hCheckPointsMain.getCurrentMidPoint() + hlPlane * fHorizontalDistance;
	    
		return new Vector3(v2MidPoint.x, tPlayerRotation.position.y, v2MidPoint.y);
	}
	
}

private void setForwardSpeed()
{
	// The gap to walk speed closes at rate 1 in the air and 2 on the ground, so a 0.02 s step
	// closes 2% or 4% of it.
	if(bInAir == true)
		fForwardAccleration = 1f;
	else
		fForwardAccleration = 2.0f;
	
	//Factor for forwardspeed during jump, The higher the speed the weeker is the increase.
	//This is done to avoid pitfalls
	fJumpForwardFactor = 1.0f + ( 1.0f / fCurrentWalkSpeed * 50.0f );
	// At a walk speed of 150 the factor is 1 + 50/150 ≈ 1.33; at 230 it is about 1.22.
	if(bInJump == true)
	{
		fCurrentForwardSpeed = Mathf.Lerp(fCurrentForwardSpeed, fCurrentWalkSpeed * Time.fixedDeltaTime * fJumpForwardFactor, Time.fixedDeltaTime * fForwardAccleration );
	}
	else
	{
		fCurrentForwardSpeed = Mathf.Lerp(fCurrentForwardSpeed, fCurrentWalkSpeed * Time.fixedDeltaTime, Time.fixedDeltaTime * fForwardAccleration );
	}
}

private void setShadow()
{
	// Tilts the shadow to the ground normal and places it 0.7 above the contact point.
	tBlobShadowPlane.up = hitInfo.normal;
	tBlobShadowPlane.position = new Vector3(tBlobShadowPlane.position.x,
	                                               fContactPointY + 0.7f,
												   tBlobShadowPlane.position.z);
	
	tBlobShadowPlane.localEulerAngles = new Vector3(tBlobShadowPlane.localEulerAngles.x, tPlayerRotation.localEulerAngles.y, tBlobShadowPlane.localEulerAngles.z);
	
	
	//Collider
	if(isPlayingDuck() == true)
	{
		// While ducking, the colliders sit 2 units lower. The front collider always sits 7 units
		// along x.
		tPlayerSidesCollider.position = tPlayer.position + new Vector3(0, -2, 0);
		tFrontCollider.position = tPlayer.position + new Vector3(7, -2, 0);
	}
	else
	{
		tPlayerSidesCollider.position = tPlayer.position + new Vector3(0, 0.0f, 0);
		tFrontCollider.position = tPlayer.position + new Vector3(7, 0.0f, 0);
	}
	
	tPlayerSidesCollider.localEulerAngles = tBlobShadowPlane.localEulerAngles;
	tFrontCollider.localEulerAngles = tBlobShadowPlane.localEulerAngles;
}

private Vector2 rotateAlongZAxis(Vector2 inputVector, float angletoRotate)
{
	Vector2 rotatedVector = Vector2.zero;
	
	// 57.3 is about degrees per radian. The standard 2D rotation then turns (1, 0) by 90 into
	// about (0, 1).
	angletoRotate /= 57.3f;
	
	rotatedVector.x = Mathf.Cos(angletoRotate) * inputVector.x - Mathf.Sin(angletoRotate) * inputVector.y;
	rotatedVector.y = Mathf.Sin(angletoRotate) * inputVector.x + Mathf.Cos(angletoRotate) * inputVector.y;
	
	return rotatedVector;
}

public void processStumble() 
{
	_GameController.collidedWithObstacle(1);
}
public void ActiveDefence(bool isShow)
{
	if (isShow)
	{
		_IsDefence = true;
	}
	else
	{
		_IsDefence = false;
	}
	_Defence.SetActive (isShow);

}
/// <summary>
/// Turning fly on cancels any dive and plays the fly animations. Turning it off restarts the run,
/// restores the saved walk speed and grants undie for 5 s, restarting any earlier timer.
/// </summary>
public void ActiveFly(bool isShow)
{
	Animator _Player = this.gameObject.GetComponentInChildren<Animator>();
	if (isShow) 
	{
		_Fly.SetActive (true);
		_IsFly = true;
		bDiveFlag = false;
		aPlayer1.SetBool ("Run", false);
		aPlayer1.SetBool ("Fly", true);
		Animation _Animation  = _Fly.GetComponentInChildren<Animation> ();
		_Animation.Rewind ();
		_Animation.Play ("flyAngle");

		_Animation ["flyAngle"].speed = 1.0f;
		_Player.Rebind ();
		_Player.Play ("FlyPlayer");
		_Player.speed = 0.5f;

	} 
	else 
	{	
		RunPlayer ();
		_IsFly = false;
		_Player.Play ("Empty");
		fCurrentWalkSpeed = fTempWalkSpeed;
		StopCoroutine ("waitDeactivateUndie");
		ActiveUndie (true);
		StartCoroutine ("waitDeactivateUndie", 5.0f);
	}
	_Fly.SetActive (isShow);
}
public void ActiveUndie(bool isShow)
{
	if (isShow)
	{
		_IsUndie = true;

	}
	else
	{
		_IsUndie = false;
	}
	_UnDie.SetActive (isShow);
}


/// <summary>
/// Clears every action bool this class uses, so no earlier animation state lingers.
/// </summary>
public void RunPlayer()
{
	aPlayer1.SetBool("Run",true);
	aPlayer1.SetBool("Jump",false);
	aPlayer1.SetBool("Duck",false);
	aPlayer1.SetBool ("SlideLeft", false);
	aPlayer1.SetBool ("SlideRight", false);
	aPlayer1.SetBool ("Trip",false);
	aPlayer1.SetBool("Death",false);
	aPlayer1.SetBool("Fly",false);
	aPlayer1.SetBool("Jump1",false);
	aPlayer1.SetBool("Jump2",false);
	_SoundPlayer.PlayRun (true);
}
public void DeathFalse()
{
	aPlayer1.SetBool("Death", false);
	aPlayer1.SetBool ("Run", true);
}

private IEnumerator waitDeactivateUndie(float second)
{
	yield return new WaitForSeconds (second);
	ActiveUndie (false);
}
/// <summary>
/// Also counts a jump requested but not yet started, and a dive.
/// </summary>
public bool isInAir()
{
	if (bInAir || bJumpFlag || bInJump || bDiveFlag)
		return true;
	else
		return false;
}


	//***************************************************************
	// Getters
//***************************************************************

public float getCurrentPlayerRotation()
{
	return fCurrentAngle;
}

/// <summary>
/// Sets the path distance to 100, clears evict, and grants undie for 5 s, restarting any earlier
/// timer.
/// </summary>
public void SaveMe()
{
	fCurrentDistanceOnPath = 100;
	ActiveUndie (true);
	setEvict (false);
	RunPlayer ();
	this.gameObject.GetComponentInChildren<Animator> ().Play ("Empty");
	StopCoroutine ("waitDeactivateUndie");
	StartCoroutine ("waitDeactivateUndie", 5f);
}

}
