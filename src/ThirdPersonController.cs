/*
 * Moves a CharacterController-driven player that is held to the z = 0 plane, from either keyboard
 * or touch input chosen by platform. Each Update applies gravity using the previous frame's
 * collision flags, then turns input into h, moveSpeed and jump requests in
 * UpdateSmoothedMovementDirection. ApplyWallJump and ApplyJumping then turn those requests into
 * vertical speed, and the controller is moved. Fields such as jumping, matado, fixing and
 * isControllable are shared with the coroutines: Slam and FalloutDeath take control away, and
 * finMuere returns the player to the camera's spawn point. Platforms parent the player through
 * setParent, and parentOut restores the original parent and scale.
 */
using System;
using System.Collections;
using UnityEngine;
[Serializable]
[RequireComponent(typeof(CharacterController))]
[AddComponentMenu("Third Person Player/Third Person Controller")]
public class ThirdPersonController : MonoBehaviour
{
	public float walkSpeed = 3f;
	public float trotSpeed = 4f;
	public float runSpeed = 6f;
	public float inAirControlAcceleration = 3f;
	public float jumpHeight = 1f;
	public float extraJumpHeight;
	public float gravity = 20f;
	public float controlledDescentGravity = 20f;
	public float speedSmoothing = 20f;
	public float rotateSpeed = 500f;
	public float trotAfterSeconds = 3f;
	public bool canJump = true;
	public bool canControlDescent = true;
	public bool canWallJump;
	public float threshold = 0.1f;
	public GameObject spawnEffects;
	/// <summary>
	/// Set in Awake on Android or iPhone; selects touch handling over keyboard handling and picks
	/// the 1.6 speed multiplier instead of 2.
	/// </summary>
	private bool controlersMoviles;
	private Transform myT;
	/// <summary>
	/// Minimum seconds between jumps, checked by both ApplyJumping and ApplyWallJump against
	/// lastJumpTime.
	/// </summary>
	private float jumpRepeatTime = 0.05f;
	/// <summary>
	/// A jump press counts for a wall jump if it falls within this many seconds either side of the
	/// last side-only contact.
	/// </summary>
	private float wallJumpTimeout = 0.15f;
	private float jumpTimeout = 0.15f;
	private float groundedTimeout = 0.6f;
	/// <summary>
	/// Counts up while grounded and resets when isMoving flips or while jumping in the air; only
	/// read through GetLockCameraTimer.
	/// </summary>
	private float lockCameraTimer;
	private Vector3 moveDirection = Vector3.zero;
	private float verticalSpeed;
	private float moveSpeed;
	private CollisionFlags collisionFlags;
	private bool jumping;
	private bool jumpingReachedApex;
	private bool jumpPressed;
	private bool movingBack;
	private bool isMoving;
	private float walkTimeStart;
	/// <summary>
	/// The -10 and -1 starting values keep the first frames from seeing a recent press or jump:
	/// with touchWallJumpTime -1 the wall-jump window is (-1.15, -0.85), which excludes -10.
	/// </summary>
	private float lastJumpButtonTime = -10f;
	private float lastJumpTime = -1f;
	private Vector3 wallJumpContactNormal;
	private float wallJumpContactNormalHeight;
	private float lastJumpStartHeight;
	private float touchWallJumpTime = -1f;
	/// <summary>
	/// Air steering added each airborne frame; cleared on every grounded frame.
	/// </summary>
	private Vector3 inAirVelocity = Vector3.zero;
	/// <summary>
	/// Seconds airborne: past 0.3 the player is unparented, and past 0.7 (not jumping) or 1.2
	/// (jumping) FalloutDeath starts.
	/// </summary>
	private float inAirTime;
	private float lastGroundedTime;
	private float lean;
	private bool slammed;
	private bool isControllable = true;
	private bool doubleJump;
	private bool spawning;
	private float spawningTime;
	private GameObject spawnEffect;
	/// <summary>
	/// Set by Slam and FalloutDeath; while set it blocks jumps, speed smoothing, facing updates and
	/// setParent.
	/// </summary>
	private bool matado;
	/// <summary>
	/// Only set by a fall; while it is set, landing plays "death" until finMuere clears it.
	/// </summary>
	private bool matadoPorCaida;
	/// <summary>
	/// Set by Fix and cleared by endFix once tiempoFixWait seconds pass; blocks jump input and
	/// falling out.
	/// </summary>
	private bool fixing;
	private Transform defaultParent;
	private Vector3 defaultScale;
	private float tiempoFix;
	private float tiempoFixWait;
	private float AccelerometerUpdateInterval = 0.1f;
	private float LowPassKernelWidthInSeconds = 1f;
	private float LowPassFilterFactor;
	private Vector3 lowPassValue = Vector3.zero;
	private float targetSpeed;
	/// <summary>
	/// Horizontal input in -1..1 that persists between frames; keyboard input only changes it on
	/// key down or key up.
	/// </summary>
	private float h;
	private bool isKilling;
	private GameIntro Global;
	private GameObject infoNuts;
	private GameInterfaz Interfaz;
	private bool padTouched;
	/// <summary>
	/// Screen point where the current left-half pad touch began; h is measured from its x.
	/// </summary>
	private Vector2 axisCenter = new Vector2(0, 0);
	private float axisPos;
	private float maxDifX;
	private float touchTime;
	/// <summary>
	/// Held-then-released jump: for 0.3 s after forcedLeapTime it forces moveSpeed to 3 and keeps
	/// jumpPressed alive.
	/// </summary>
	private bool forcedLeap;
	private float forcedLeapTime;
	private bool preJump;
	public ThirdPersonController()
	{
		// 0.1 / 1 gives a factor of 0.1, so each LowPassFilterAccelerometer call moves the
		// filtered value 10% toward the current reading.
		LowPassFilterFactor = AccelerometerUpdateInterval / LowPassKernelWidthInSeconds;
	}
	public virtual void Awake()
	{
		myT = gameObject.transform;
		// Starts from the object's forward so LookRotation in Update never gets a zero vector
		// before any input.
		moveDirection = myT.TransformDirection(Vector3.forward);
		inAirTime = 0;
		// Kept so parentOut can undo the reparenting and any scale inherited from a platform.
		defaultParent = myT.parent;
		defaultScale = myT.localScale;
		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
		{
			controlersMoviles = true;
		}
	}
	public virtual void Start()
	{
		defaultScale = myT.localScale;
		GameObject intro = GameObject.Find("GameIntro");
		if (intro != null)
		{
			Global = ((GameIntro)intro.GetComponent("GameIntro"));
		}
		// Start needs an object named "Interfaz" with GameInterfaz. Global stays null without a
		// "GameIntro" object, and touch controls then use mode 0.
		Interfaz = ((GameInterfaz)GameObject.Find("Interfaz").GetComponent("GameInterfaz"));
		// Find sees active objects only, so infoNuts is kept while it can still be found.
		infoNuts = GameObject.Find("infoNuts");
		maxDifX = 60;
	}
	public virtual void HidePlayer()
	{
		isControllable = false;
	}
	public virtual void ShowPlayer()
	{
		isControllable = true;
		matado = false;
	}
	/// <summary>
	/// Returns the first touch in the left half, below the top 80-pixel band, or default(Touch) if
	/// there is none; that default has position (0,0) and phase Began, so callers check position.x
	/// &gt; 0.
	/// </summary>
	public virtual Touch getLeftTouches()
	{
		Touch theTouch = default(Touch);
		for (int i = 0; i < Input.touchCount; i++)
		{
			if (Input.GetTouch(i).position.y >= Screen.height - 80)
			{
				continue;
			}
			if (Input.GetTouch(i).position.x >= Screen.width / 2)
			{
				continue;
			}
			else
			{
				theTouch = Input.GetTouch(i);
				break;
			}
		}
		return theTouch;
	}
	/// <summary>
	/// Only returns a right-half touch in phase Began or Ended; a Began touch also stamps touchTime
	/// and arms preJump, and it plays "jumpIni" if the player is nearly still with the pad unused.
	/// Touches at exactly Screen.width / 2 belong to neither half.
	/// </summary>
	public virtual Touch getRightTouches()
	{
		Touch theTouch = default(Touch);
		for (int i = 0; i < Input.touchCount; i++)
		{
			if (Input.GetTouch(i).position.y >= Screen.height - 80)
			{
				continue;
			}
			if (Input.GetTouch(i).position.x <= Screen.width / 2)
			{
				continue;
			}
			else
			{
				if (Input.GetTouch(i).phase == TouchPhase.Began)
				{
					touchTime = Time.time;
					preJump = true;
					if (moveSpeed <= 0.2f && !padTouched)
					{
						animation.Play("jumpIni");
					}
					theTouch = Input.GetTouch(i);
					break;
				}
				if (Input.GetTouch(i).phase == TouchPhase.Ended)
				{
					theTouch = Input.GetTouch(i);
					break;
				}
			}
		}
		return theTouch;
	}
	public virtual void UpdateSmoothedMovementDirection()
	{
		// IsGrounded here still reflects the previous frame's Move.
		Transform cameraTransform = Camera.main.transform;
		bool grounded = IsGrounded();
		Vector3 forward = cameraTransform.TransformDirection(Vector3.forward);
		forward.y = 0;
		forward = forward.normalized;
		// The flattened camera forward is shifted 0.17 toward zero on x before right is derived.
		// Example: forward (0,0,1) becomes (-0.17,0,1), so right = (1,0,0.17).
		if (!(forward.x >= 0))
		{
			forward.x = forward.x + 0.17f;
		}
		else
		{
			forward.x = forward.x - 0.17f;
		}
		Vector3 right = new Vector3(forward.z, 0, -forward.x);
		float v = Input.GetAxisRaw("Vertical");
		Touch theTouch;
		float difX;
		if (controlersMoviles)
		{
			// A new left-half touch starts the pad and cancels any pending preJump; the touch
			// point becomes the pad centre.
			if (Input.touchCount >= 1 && !padTouched)
			{
				theTouch = getLeftTouches();
				if (theTouch.phase == TouchPhase.Began && theTouch.position.x < Screen.width / 2 && theTouch.position.x > 0)
				{
					padTouched = true;
					preJump = false;
					if (animation.IsPlaying("jumpIni"))
					{
						animation.Stop();
					}
					Interfaz.setPadVisible(true);
					if (theTouch.position.x < Screen.width / 2)
					{
						axisCenter = new Vector2(theTouch.position.x, theTouch.position.y);
					}
					Interfaz.updatePadFull(axisCenter);
				}
			}
			else
			{
				if (Input.touchCount >= 1)
				{
					theTouch = getLeftTouches();
					if (theTouch.phase == TouchPhase.Ended && theTouch.position.x < Screen.width / 2)
					{
						padTouched = false;
						h = 0;
						Interfaz.setPadVisible(false);
					}
					else if (theTouch.phase == TouchPhase.Moved)
					{
						if (theTouch.position.x > 0)
						{
							axisPos = theTouch.position.x;
							// Pixel offset from the pad centre, capped at ±maxDifX (60), with a
							// 24-pixel dead zone. Outside it, the offset is pushed out by 24,
							// divided by 84 and cubed. Example: 40 px gives 64/84 = 0.762, and
							// 0.442 after cubing; 60 px gives 1; 25 px gives about 0.198.
							difX = axisPos - axisCenter.x;
							if (!(difX >= 0))
							{
								difX = Mathf.Max(difX, -maxDifX);
							}
							else
							{
								difX = Mathf.Min(difX, maxDifX);
							}
							if (!(Mathf.Abs(difX) <= 24))
							{
								if (!(difX <= 0))
								{
									difX += 24;
								}
								else
								{
									difX -= 24;
								}
								h = difX / (maxDifX + 24);
								h = h * h * h;
								if (!(h <= 0))
								{
									h = Mathf.Max(0.01f, h);
								}
								else
								{
									h = Mathf.Min(-0.01f, h);
								}
							}
							else
							{
								h = 0;
							}
							Interfaz.updatePadX(axisPos);
						}
					}
				}
				else
				{
					// With no touches at all the pad is reset, so a missed Ended phase cannot
					// leave h stuck.
					if (Input.touchCount == 0)
					{
						padTouched = false;
						h = 0;
						Interfaz.setPadVisible(false);
					}
				}
			}
		}
		else
		{
			if (Input.GetKeyDown(KeyCode.LeftArrow))
			{
				h = -1;
			}
			else
			{
				if (Input.GetKeyDown(KeyCode.RightArrow))
				{
					h = 1;
				}
				else
				{
					// Releasing either arrow zeroes h even if the other arrow is still held.
					if (Input.GetKeyUp(KeyCode.LeftArrow) || Input.GetKeyUp(KeyCode.RightArrow))
					{
						h = 0;
					}
				}
			}
		}
		if (!(v >= -0.2f))
		{
			movingBack = true;
		}
		else
		{
			movingBack = false;
		}
		bool oldIsMoving = isMoving;
		isMoving = Mathf.Abs(h) > 0.1f || Mathf.Abs(v) > 0.1f;
		// Only h steers; the vertical axis affects movingBack and isMoving but not direction.
		Vector3 targetDirection = h * right;
		if (grounded)
		{
			lockCameraTimer += Time.deltaTime;
			if (isMoving != oldIsMoving)
			{
				lockCameraTimer = 0;
			}
			if (targetDirection != Vector3.zero)
			{
				// The step is rotateSpeed in radians per frame, about 8.7 for 500, and is not
				// scaled by deltaTime, so the turn completes at once. The result then snaps to
				// pure ±x beyond 0.9. Example: right (1,0,0.17) normalises to x ≈ 0.986, which
				// becomes (1,0,0).
				moveDirection = Vector3.RotateTowards(moveDirection, targetDirection, rotateSpeed * Mathf.Deg2Rad, 1000);
				moveDirection = moveDirection.normalized;
				if (!(moveDirection.x <= 0.9f))
				{
					moveDirection = new Vector3(1, 0, 0);
				}
				else
				{
					if (!(moveDirection.x >= -0.9f))
					{
						moveDirection = new Vector3(-1, 0, 0);
					}
				}
			}
			float curSmooth = speedSmoothing * Time.deltaTime;
			targetSpeed = Mathf.Min(targetDirection.magnitude, 1.0f);
			// With Fire3 held the walk or trot factor is skipped, so targetSpeed stays at most 1
			// before the platform multiplier.
			if (Input.GetButton("Fire3"))
			{
			}
			else
			{
				// After trotAfterSeconds of steady movement the trot base applies; the filtered
				// tilt adds x² × 50. Example: tilt x 0.2 adds 2, so the walk base becomes 5.
				if (!(Time.time - trotAfterSeconds <= walkTimeStart))
				{
					targetSpeed *= trotSpeed + Mathf.Abs(Mathf.Pow(LowPassFilterAccelerometer().x, 2) * 50);
				}
				else
				{
					targetSpeed *= walkSpeed + Mathf.Abs(Mathf.Pow(LowPassFilterAccelerometer().x, 2) * 50);
				}
			}
			// Keyboard h = 1 while walking gives 1 × 3 × 2 = 6, which the cap cuts to 4; touch h
			// 0.442 gives 0.442 × 3 × 1.6 ≈ 2.12.
			if (!controlersMoviles)
			{
				targetSpeed *= 2;
			}
			else
			{
				targetSpeed *= 1.6f;
			}
			targetSpeed = Mathf.Min(targetSpeed, 4.0f);
			if (!matado)
			{
				// Closes speedSmoothing × deltaTime of the gap each frame, which is 0.32 at 20 and
				// 60 fps.
				moveSpeed = Mathf.Lerp(moveSpeed, targetSpeed, curSmooth);
			}
			if (forcedLeap)
			{
				moveSpeed = 3.0f;
			}
			// walkTimeStart keeps resetting while moveSpeed is under walkSpeed × 0.3 (0.9), so
			// trot timing restarts whenever the player nearly stops.
			if (!(moveSpeed >= walkSpeed * 0.3f))
			{
				walkTimeStart = Time.time;
			}
		}
		else
		{
			if (jumping)
			{
				lockCameraTimer = 0;
			}
			if (isMoving)
			{
				// Normalised, so in the air only the sign of h matters, not how far the pad is
				// pushed.
				inAirVelocity += targetDirection.normalized * Time.deltaTime * inAirControlAcceleration;
			}
		}
		// Outside the 0.3 s forced-leap window this clears jumpPressed every frame, and it runs
		// before Update reads jump input. A press set in the rest of that Update is therefore
		// consumed by ApplyJumping the same frame or dropped on the next.
		if (Time.time - forcedLeapTime <= 0.3f)
		{
			return;
		}
		forcedLeap = jumpPressed = false;
	}
	public virtual void ApplyWallJump()
	{
		if (!jumping)
		{
			return;
		}
		// Exact equality, so a side hit combined with ground or ceiling contact does not count.
		if (collisionFlags == CollisionFlags.Sides)
		{
			touchWallJumpTime = Time.time;
		}
		if (!(lastJumpButtonTime > touchWallJumpTime - wallJumpTimeout && lastJumpButtonTime < touchWallJumpTime + wallJumpTimeout))
		{
			return;
		}
		if (!(lastJumpTime + jumpRepeatTime <= Time.time))
		{
			return;
		}
		// A near-horizontal wall normal pushes the player away from the wall at 1.5 times its
		// speed, clamped to trot..run; any other contact gives a straight-up jump.
		if (Mathf.Abs(wallJumpContactNormal.y) < 0.2f)
		{
			wallJumpContactNormal.y = 0;
			moveDirection = wallJumpContactNormal.normalized;
			moveSpeed = Mathf.Clamp(moveSpeed * 1.5f, trotSpeed, runSpeed);
		}
		else
		{
			moveSpeed = 0;
		}
		// The normal comes from the previous frame's Move, because Update zeroes it just before
		// each Move.
		verticalSpeed = CalculateJumpVerticalSpeed(jumpHeight);
		DidJump();
		SendMessage("DidWallJump", null, SendMessageOptions.DontRequireReceiver);
	}
	public virtual void ApplyJumping()
	{
		if (!matado)
		{
			// Waits jumpRepeatTime after the last jump and ignores presses made while already
			// jumping.
			if (!(lastJumpTime + jumpRepeatTime <= Time.time))
			{
				return;
			}
			if (!jumping && jumpPressed)
			{
				verticalSpeed = CalculateJumpVerticalSpeed(jumpHeight);
				DidJump();
			}
		}
	}
	public virtual void ApplyGravity()
	{
		bool actualJump = Input.GetButton("Jump");
		// Apex is flagged once, on the first frame the upward speed reaches zero or below.
		if (jumping && !jumpingReachedApex && !(verticalSpeed > 0))
		{
			jumpingReachedApex = true;
			SendMessage("DidJumpReachApex", SendMessageOptions.DontRequireReceiver);
		}
		bool pulsado = IsJumping() && verticalSpeed > 0 && actualJump && myT.position.y < lastJumpStartHeight + extraJumpHeight;
		// This runs before ApplyJumping, so a jump speed set this frame loses no gravity until the
		// next frame.
		if (IsGrounded())
		{
			verticalSpeed = 0;
		}
		else
		{
			verticalSpeed -= gravity * Time.deltaTime;
		}
	}
	/// <summary>
	/// v = √(2gh): jumpHeight 1 and gravity 20 give √40 ≈ 6.32 units per second.
	/// </summary>
	public virtual float CalculateJumpVerticalSpeed(float targetJumpHeight)
	{
		return Mathf.Sqrt(2 * targetJumpHeight * gravity);
	}
	public virtual void DidJump()
	{
		if (!matado)
		{
			parentOut();
			jumping = true;
			jumpingReachedApex = false;
			lastJumpTime = Time.time;
			lastJumpStartHeight = myT.position.y;
			touchWallJumpTime = -1;
			// Resetting the press time stops the same press from also triggering a wall jump.
			lastJumpButtonTime = -10;
			inAirTime = 0;
			jumpPressed = false;
		}
	}
	public virtual void Update()
	{
		ApplyGravity();
		Touch theTouch;
		float totalTime;
		// Without setKilling(true), losing control zeroes h and moveSpeed before the move each
		// frame.
		if (!isControllable && !isKilling)
		{
			Input.ResetInputAxes();
			h = moveSpeed = 0;
		}
		else
		{
			UpdateSmoothedMovementDirection();
			if (!controlersMoviles)
			{
				if (Input.GetButtonDown("Jump") && !fixing && !jumping)
				{
					jumpPressed = true;
					audio.Play();
					lastJumpButtonTime = Time.time;
				}
				// Holding A while nearly still (moveSpeed ≤ 0.2) winds up a leap, and releasing A
				// starts it.
				if (Input.GetKeyDown(KeyCode.A) && !(moveSpeed > 0.2f))
				{
					animation.Play("jumpIni");
					preJump = true;
				}
				if (Input.GetKeyUp(KeyCode.A) && !(moveSpeed > 0.2f))
				{
					preJump = false;
					forcedLeap = true;
					forcedLeapTime = Time.time;
				}
			}
			else
			{
				// In mode 0 any new first touch below the top 80-pixel band jumps, including one
				// on the left pad half.
				if (Global == null || Global.getControlMode() == 0)
				{
					if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began)
					{
						if (!(Input.GetTouch(0).position.y >= Screen.height - 80) && !fixing)
						{
							jumpPressed = true;
							audio.Play();
							lastJumpButtonTime = Time.time;
						}
					}
				}
				else
				{
					if (Global.getControlMode() == 1 && Input.touchCount >= 1)
					{
						theTouch = getRightTouches();
						// A default touch has x = 0, so with no right-half touch this is skipped.
						if (!(theTouch.position.x <= Screen.width / 2) && !fixing)
						{
							// Example holds on the right half while still: a 0.1 s tap jumps
							// normally, a 0.3 s hold does nothing, and a 0.6 s hold gives a forced
							// leap.
							totalTime = Time.time - touchTime;
							if (!(totalTime <= 0.2f) && !(moveSpeed > 0.2f) && preJump)
							{
								if (!(totalTime <= 0.5f) && theTouch.phase == TouchPhase.Ended)
								{
									preJump = false;
									forcedLeap = true;
									forcedLeapTime = Time.time;
								}
							}
							else
							{
								if (theTouch.phase == TouchPhase.Ended && !jumping)
								{
									preJump = false;
									jumpPressed = true;
									audio.Play();
									lastJumpButtonTime = Time.time;
								}
							}
						}
					}
				}
			}
			// A forced leap turns into a jump press 0.05 s after it starts.
			// UpdateSmoothedMovementDirection keeps it alive for 0.3 s.
			if (forcedLeap && !(Time.time - forcedLeapTime <= 0.05f) && !fixing)
			{
				audio.Play();
				jumpPressed = true;
				lastJumpButtonTime = Time.time;
			}
		}
		if (canWallJump)
		{
			ApplyWallJump();
		}
		ApplyJumping();
		Vector3 movement = (moveDirection * moveSpeed + new Vector3(0, verticalSpeed, 0) + inAirVelocity);
		movement *= Time.deltaTime;
		CharacterController controller = ((CharacterController)GetComponent(typeof(CharacterController)));
		// Cleared before Move so OnControllerColliderHit records only contacts from this move.
		wallJumpContactNormal = Vector3.zero;
		collisionFlags = controller.Move(movement);
		if (!matado && !fixing)
		{
			if (IsGrounded())
			{
				myT.rotation = Quaternion.LookRotation(moveDirection);
			}
			else
			{
				Vector3 xzMove = movement;
				xzMove.y = 0;
				// Airborne facing only changes when the horizontal step exceeds about 0.032 units,
				// the square root of 0.001.
				if (!(xzMove.sqrMagnitude <= 0.001f))
				{
					myT.rotation = Quaternion.LookRotation(xzMove);
				}
			}
		}
		if (IsGrounded())
		{
			lastGroundedTime = Time.time;
			inAirVelocity = Vector3.zero;
			inAirTime = 0;
			if (jumping && !fixing)
			{
				jumping = false;
				SendMessage("DidLand", SendMessageOptions.DontRequireReceiver);
			}
			// Landing while fixing plays the repair animation instead of sending DidLand.
			if (jumping && fixing)
			{
				jumping = false;
				animation.CrossFade("repara", 0.2f);
			}
			if (matadoPorCaida && !animation["death"].enabled)
			{
				animation.Play("death");
			}
		}
		else
		{
			inAirTime += Time.deltaTime;
			if (!(inAirTime <= 0.3f))
			{
				parentOut();
			}
		}
		Vector3 position = myT.position;
		position.z = 0;
		myT.position = position;
		// Example: falling off a ledge without jumping triggers after 0.7 s in the air; a jump may
		// last up to 1.2 s.
		if (!(inAirTime <= 1.2f) && jumping || !(inAirTime <= 0.7f) && !jumping)
		{
			if (!matado && !fixing)
			{
				myT.parent = defaultParent;
				// This starts every frame the condition holds, but FalloutDeath sets matado before
				// its first yield, so only one run gets past its guard.
				StartCoroutine_Auto(FalloutDeath());
			}
		}
		if (fixing && !(Time.time - tiempoFix <= tiempoFixWait))
		{
			endFix();
		}
		if (spawning && !(Time.time - spawningTime <= 2))
		{
			UnityEngine.Object.Destroy(spawnEffect);
			spawning = false;
		}
	}
	public virtual void OnControllerColliderHit(ControllerColliderHit hit)
	{
		// Contacts made while moving upward faster than 0.01 are ignored for the wall normal.
		if (!(hit.moveDirection.y <= 0.01f))
		{
			return;
		}
		wallJumpContactNormal = hit.normal;
	}
	public virtual float GetSpeed()
	{
		return moveSpeed;
	}
	public virtual bool IsJumping()
	{
		return jumping && !slammed;
	}
	public virtual bool IsGrounded()
	{
		// Before the first Move the flags are None, so this is false.
		return (collisionFlags & CollisionFlags.CollidedBelow) != 0;
	}
	public virtual Vector3 GetDirection()
	{
		return moveDirection;
	}
	public virtual bool IsMovingBackwards()
	{
		return movingBack;
	}
	public virtual float GetLockCameraTimer()
	{
		return lockCameraTimer;
	}
	public virtual bool IsMoving()
	{
		// Reads the raw axes directly, so touch-pad movement through h does not count here.
		return Mathf.Abs(Input.GetAxisRaw("Vertical")) + Mathf.Abs(Input.GetAxisRaw("Horizontal")) > 0.5f;
	}
	public virtual bool HasJumpReachedApex()
	{
		return jumpingReachedApex;
	}
	public virtual bool IsGroundedWithTimeout()
	{
		// True for groundedTimeout (0.6) seconds after the last grounded frame or
		// setLastGroundedTime call.
		return lastGroundedTime + groundedTimeout > Time.time;
	}
	public virtual void setLastGroundedTime()
	{
		lastGroundedTime = Time.time;
	}
	public virtual bool IsControlledDescent()
	{
		return canControlDescent && !(verticalSpeed > 0) && Input.GetButton("Jump") && jumping;
	}
	public virtual void Reset()
	{
		// Unity calls Reset when the component is added or reset in the editor.
		gameObject.tag = "Player";
	}
	public virtual void setParent(GameObject obj)
	{
		// Ignored while matado, so a dying player cannot be picked up by a platform.
		if (!(myT.parent == obj.transform) && !matado)
		{
			myT.parent = obj.transform;
		}
	}
	public virtual void parentOut()
	{
		// Restoring the scale undoes any scale the player inherited while parented.
		if (!(myT.parent == defaultParent))
		{
			myT.parent = defaultParent;
			myT.localScale = defaultScale;
		}
	}
	public virtual void ponInfoNuts()
	{
		if (!infoNuts.activeInHierarchy)
		{
			infoNuts.SetActive(true);
		}
	}
	public virtual void Slam(Vector3 direction)
	{
		// Ignored while already matado or fixing. The player is turned around and given speed 30,
		// and its layer set to 0; finMuere later sets layer 14.
		if (!matado && !isFixing())
		{
			jumpPressed = false;
			if (Interfaz != null)
			{
				Interfaz.sumaMuerteEnemigo();
			}
			matado = true;
			SendMessage("Muere");
			gameObject.layer = 0;
			// Needs an active object named "gritoMuere" with an AudioSource.
			GameObject.Find("gritoMuere").audio.Play();
			parentOut();
			isControllable = false;
			inAirVelocity = Vector3.zero;
			moveSpeed = verticalSpeed = 0;
			moveDirection *= -1;
			moveSpeed = 30;
		}
	}
	public virtual bool isMatado()
	{
		return matado;
	}
	public virtual IEnumerator cambiaNivel()
	{
		parentOut();
		isControllable = false;
		moveSpeed = verticalSpeed = 0;
		// Faces +x and freezes input for one second, then returns control.
		moveDirection = new Vector3(1, 0, 0);
		myT.rotation = Quaternion.LookRotation(moveDirection);
		isControllable = false;
		yield return new WaitForSeconds(1);
		isControllable = true;
	}
	public virtual void Fix(int i)
	{
		parentOut();
		fixing = true;
		isControllable = false;
		moveSpeed = 0;
		moveDirection = new Vector3(0, 0, 1);
		myT.rotation = Quaternion.LookRotation(moveDirection);
		animation.CrossFade("repara", 0.2f);
		Camera.main.SendMessage("descargaNuts", i);
		tiempoFix = Time.time;
		// The repair lasts i × 0.15 s; for example, i = 10 gives 1.5 s before Update calls endFix.
		tiempoFixWait = i * 0.15f;
	}
	public virtual void endFix()
	{
		isControllable = true;
		fixing = false;
		moveDirection = new Vector3(1, 0, 0);
		myT.rotation = Quaternion.LookRotation(moveDirection);
		parentOut();
	}
	public virtual IEnumerator FalloutDeath()
	{
		if (isControllable && !matado && !matadoPorCaida)
		{
			// Like Start, this assumes Interfaz was found; Slam checks it for null instead.
			Interfaz.sumaMuerteCaida();
			isControllable = false;
			parentOut();
			PlayerCamera camScript = (PlayerCamera)Camera.main.GetComponent("PlayerCamera");
			matado = matadoPorCaida = true;
			camScript.setFollowing(false);
			yield return new WaitForSeconds(1);
			StartCoroutine_Auto(finMuere());
		}
	}
	public virtual IEnumerator finMuere()
	{
		jumpPressed = false;
		parentOut();
		gameObject.layer = 14;
		moveSpeed = 0;
		PlayerCamera camScript = (PlayerCamera)Camera.main.GetComponent("PlayerCamera");
		// The player is placed at the camera's spawn point while the camera is not following, then
		// following resumes.
		myT.position = camScript.getSpawnPoint();
		parentOut();
		inAirTime = 0;
		matadoPorCaida = false;
		animation.Stop();
		animation.Play("idle");
		camScript.setFollowing(true);
		// Repeats parentOut every 0.1 s until the parent is the original one, in case a platform
		// reparents the player meanwhile.
		while (myT.parent != defaultParent)
		{
			parentOut();
			yield return new WaitForSeconds(0.1f);
		}
		ponSpawnEffect(true);
		spawning = true;
		spawningTime = Time.time;
		// Refreshed before and after the 0.3 s wait so IsGroundedWithTimeout stays true around the
		// respawn.
		setLastGroundedTime();
		yield return new WaitForSeconds(0.3f);
		setLastGroundedTime();
		isControllable = true;
		matado = false;
	}
	public virtual void ponSpawnEffect(bool parenting)
	{
		// The effect is destroyed by Update 2 s after spawningTime; with parenting it follows the
		// player until then.
		spawnEffect = (GameObject)UnityEngine.Object.Instantiate(spawnEffects, myT.position, Quaternion.identity);
		if (parenting)
		{
			spawnEffect.transform.parent = myT;
		}
	}
	public virtual Vector3 LowPassFilterAccelerometer()
	{
		// Called only on grounded frames without Fire3, so how fast the filter settles depends on
		// how often it runs.
		lowPassValue = Vector3.Lerp(lowPassValue, Input.acceleration, LowPassFilterFactor);
		return lowPassValue;
	}
	public virtual bool isFixing()
	{
		return fixing;
	}
	public virtual void setControllable(bool b)
	{
		isControllable = b;
	}
	public virtual bool getControllable()
	{
		return isControllable;
	}
	public virtual IEnumerator quitaChipas(GameObject g, Transform t)
	{
		// After one second g is deactivated, moved under t and its legacy particle emitter stops
		// emitting.
		yield return new WaitForSeconds(1);
		g.SetActive(false);
		g.transform.parent = t;
		g.particleEmitter.emit = false;
	}
	public virtual void setKilling(bool b)
	{
		isKilling = b;
	}
	public virtual bool isPreJump()
	{
		return preJump;
	}
	public void Main()
	{
	}
}
