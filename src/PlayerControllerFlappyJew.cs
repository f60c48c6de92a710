/*
 * Drives a side-scrolling player each frame by reading touches on the on-screen jump, slide and
 * hit buttons and turning them into a horizontal run speed and a vertical speed under gravity,
 * which are fed to a CharacterController. Grounded frames reset jump state, set the run speed,
 * handle stumbling and start or end slides. Airborne frames allow repeated jumps, queue a slide
 * for landing and treat falling below -30 as death. Animations, camera shake and menus are handed
 * off to other singletons. Short coroutines clear flags and reset button icons after fixed delays.
 */
using UnityEngine;
using System.Collections;

public class PlayerControllerFlappyJew : MonoBehaviour 
{
	

	/// <summary>
	/// Set in Start to the jumpForce and doubleJumpForce values the component starts with.
	/// </summary>
	public int originalJumpForce;
	public int originalDoubleJumpForce;

	public bool run;
	public CharacterController controller;
	/// <summary>
	/// Is 0 on the ground. JumpEnumerator sets it to 1 0.1 s after Jump, and Salta sets it back to
	/// 0. In the air, 0 lets a tap call Jump and 1 lets a tap call Salta.
	/// </summary>
	public int jumpCount;
	public bool punchToFloorEnabled = true;
	public bool kickEnabled = true;
	public bool doubleJumpEnabled = true;
	public bool playerIsDive;
	public bool playerIsSlide;
	public bool playerSlideFromAir;
	public bool slideStayDown;
	public bool slidePressed;
	public bool continueSlide;
	public bool remeberJumpFromSlide;
	public bool remeberHitFromSlide;
	public bool jumpNow;
	public bool hitNow;
	private bool playerDeadFall;
	public bool playerInCave;
	
	/// <summary>
	/// Holds "UP" only when Y rose more than 1 unit since the last frame. Otherwise it holds
	/// "DOWN", which includes standing still.
	/// </summary>
	public string jumpDirection; 
	private float playerPositionY; 
	public bool shouldShake;
	public bool DeadFromFaithBar;

	public int speed = 380;
	public int jumpForce = 300;
	public int doubleJumpForce = 300;
	public int messiahJumpForce = 400;
	public int messiahDoubleJumpForce = 400;
	public int punchToFloorForce = -400;
	public int gravity = 400;

	public int HitPower = 1;
	public int KickPower = 2;
	public int PunchToFloorPower = 3;

	public int punchDistanceKill = 400;

	private bool disableKeysJump;
	private bool disableKeysSlide;
	private bool disableKeysHit;

	/// <summary>
	/// Measured in units per second and scaled by Time.deltaTime in Move. The x value is rewritten
	/// on grounded frames, while y keeps building up from gravity.
	/// </summary>
	Vector2 moveDirection = Vector2.zero;

	private bool canJump = true;
	
	public bool PopUp;

	private GUITexture JumpButton;
	private GameObject JumpButtonObj;
	private GUITexture HitButton;
	private GameObject HitButtonObj;
	private GUITexture SlideButton;
	private GameObject SlideButtonObj;
	private GameObject PlayerPunchToFloorDistanceEffect;
	public bool playerBounce;
	
	public enum playerMode  {  Player, Messiah }   ;
	public playerMode PlayerMode;

	/// <summary>
	/// Awake sets this, so if several instances exist, the last one to wake is the one returned.
	/// </summary>
	static PlayerControllerFlappyJew _instance = null;
	public static PlayerControllerFlappyJew Instance {
		get {
	 		return _instance;
		}
	}

	void Awake (){
                _instance = this;
	}	
	void Start () {		
		run = false;
		playerIsDive = false;
		playerDeadFall = false;
		playerAlive = true;

		jumpCount = 0;
		playerIsDive = false;
		playerIsSlide = false;
		playerSlideFromAir = false;
		slideStayDown = false;
		continueSlide = false;
		slidePressed = false;
		remeberJumpFromSlide = false;
		remeberHitFromSlide = false;
		jumpNow = false;
		hitNow = false;
		shouldShake = false;
		DeadFromFaithBar = false;
		disableKeysJump = false;
		disableKeysSlide = false;
		disableKeysHit = false;
		playerInCave = false;

		Stumble = false;
		// Replaces the field's 1f initializer, so the first stumble also starts at 1.8.
		StumbleSpeed = 1.8f;
		PlayerMode = playerMode.Player;
		KuzakNear = false;
		KuzakThouchPlayer = false;
		
		playerCantDie = false;
		playerNotOnGroundCanJumpFix = false;
		playerStartedLittleJump = false;
		originalJumpForce = jumpForce;
		originalDoubleJumpForce = doubleJumpForce;
		
		// This prefab is spawned by afterShake when the player lands after a shake.
		PlayerPunchToFloorDistanceEffect = Resources.Load("PrefabEffects/PlayerPunchToFloorDistanceEffect") as GameObject;
		
		// If no object has this name, GameObject.Find returns null and the next line throws.
		JumpButtonObj = GameObject.Find("JumpButton");
		JumpButton = JumpButtonObj.guiTexture;
		HitButtonObj = GameObject.Find("HitButton");
		HitButton = HitButtonObj.guiTexture;
		
		SlideButtonObj = GameObject.Find("SlideButton");
		SlideButton = SlideButtonObj.guiTexture;
		controller = GetComponent<CharacterController>();

		// Gives checkJumpDirection a starting height for its first comparison.
		playerPositionY = transform.position.y;
	}
	
	void Update () {
		
		if(gameObject.activeSelf) {
			// Runs before any input is read, so jumpDirection reflects the movement since the
			// previous frame.
			checkJumpDirection(transform.position.y);                          
			               
			if(playerAlive) {
					Vector3 playerPosition = transform.position;
				
				// Keeps the player on z = 0 every frame. The hang step below overrides this with
				// -100.
				playerPosition.z = 0f;
				
				transform.position = playerPosition;
		 	
				
			    /* INPUT */   
			  	var touchCount = Input.touchCount;
				
				if(hang)
				{
					// Both the current and the target position use z = -100, so SmoothDamp only
					// moves x and y. With smoothTime at 0.01 the player snaps to the target almost
					// at once.
					transform.position = new Vector3(transform.position.x,transform.position.y,-100f);
			    	var targetPosition = new Vector3(HandOfGodPosX,HandOfGodPosY,-100f);
				    transform.position=Vector3.SmoothDamp(transform.position, targetPosition, ref velocity, smoothTime);
				}
				
				// isGrounded comes from the previous controller.Move call.
				if (controller.isGrounded) {
					
					// A pending shake is consumed once, on the first grounded frame.
					if(shouldShake) {
					 	shouldShake = false;
						GameCameraFlappyJew.Instance.Shake();
						afterShake();
					}
					
					if(PlayerMode == playerMode.Messiah) {
						// Example: start 1000 and end 500 give 1501 - 1000 = 501 > 500, so
						// BeginPlayerMode is called. This check is made on every grounded frame.
						if(transform.position.x - SpecialItems.Instance.messiahStartDistance > SpecialItems.Instance.messiahEndDistance) {
							SpecialItems.Instance.BeginPlayerMode();
						}
					}
					
					jumpCount = 0;
					canJump = true;
					if(run) {
						moveDirection = new Vector2(1f, 0f);
						// Stumbling starts at 1.8x speed and loses 0.2 per grounded frame: 1.8,
						// 1.6, ... until below zero after about ten frames, then Stumble clears
						// and StumbleSpeed resets to 1.8 for the next one.
						if (Stumble) {
							moveDirection = new Vector2(StumbleSpeed, 0f);
							StumbleSpeed -= 0.2f;
							if(StumbleSpeed < 0f) {
								Stumble = false;
								StumbleSpeed = 1.8f;
							}
						}
						// Normal running gives 1 × 380 = 380 units/s. The first stumble frame
						// gives 1.8 × 380 = 684.
						moveDirection *= speed;
						
						// Speed is measured from the actual movement since the last frame. If x
						// did not change and KuzakNear is false, the move becomes (380, 38) to
						// push the player up over the obstacle.
						PlayerCurrentSpeed = (transform.position.x - PlayerLastPosition) / Time.deltaTime;
						PlayerLastPosition = transform.position.x;
						
						if(PlayerCurrentSpeed == 0f && !KuzakNear) {
							moveDirection = new Vector2(1f, 0.1f);
							moveDirection *= speed;
						}
							
						if( !PlayerFlappyJew.Instance.playerAnimation.IsPlaying("Run") && PlayerFlappyJew.Instance.shouldRunOnLand && !playerSlideFromAir) {
							PlayerFlappyJew.Instance.StartRunOnGround();
						} else if(playerIsDive && !playerSlideFromAir) {
							PlayerFlappyJew.Instance.Roll();
							playerIsDive = false;
						}
						
						//jumpNow
						if(jumpNow) {
							jumpNow = false;
							slidePressed = false;
							Jump();
							ChangeJumpButtonIcon();
						}
						
			   			// Only the Began phase counts, so a held finger jumps once. While
			   			// continueSlide is set, a jump tap is stored in remeberJumpFromSlide
			   			// instead of jumping.
			   			if(touchCount != 0 && jumpCount == 0 && !disableKeysJump && !Stumble) {
							for(int i=0;i<touchCount;i++) {
								if(JumpButton.guiTexture.HitTest(Input.GetTouch(i).position)) {
									if(Input.GetTouch(i).phase == TouchPhase.Began) {
										slidePressed = false;
										Jump();
										ChangeJumpButtonIcon();
									}
								}
							}
						} else if(touchCount != 0 && continueSlide) {
							for(int i=0;i<touchCount;i++) {
								if(JumpButton.guiTexture.HitTest(Input.GetTouch(i).position)) {
									if(Input.GetTouch(i).phase == TouchPhase.Began) {
										remeberJumpFromSlide = true;
									}
								}
							}
						}
						
						// A slide tapped while airborne begins here, on the first grounded running
						// frame.
						if(playerSlideFromAir) {
							playerSlideFromAir = false;
							SlideStart();
							ChangeSlideButtonIconOn();
						} 
						
			   			if(touchCount != 0 && !slidePressed && !slideStayDown && !playerIsSlide && !disableKeysSlide && !Stumble && Instance.PlayerMode == playerMode.Player) {
							for(int i=0;i<touchCount;i++) {
								if(SlideButton.guiTexture.HitTest(Input.GetTouch(i).position)) {
									if(Input.GetTouch(i).phase == TouchPhase.Began) {
										SlideStart();
									}	
								}
							}
						} else if (slidePressed && !slideStayDown && !continueSlide && !disableKeysSlide && !Stumble && !remeberHitFromSlide && !remeberJumpFromSlide) {
							Debug.Log("SlideEnd Stream Touch");
							slidePressed = false;
							SlideEnd();
							PlayerFlappyJew.Instance.SlideEnd();
						}
					} else {
						// When not running, horizontal motion stops but gravity still acts on y.
						moveDirection.x = 0f;
					}
				} else {
					
					// For the 0.1 s that playerBounce is set, y is reset to 500 every airborne
					// frame before gravity is subtracted.
					if(playerBounce) {
						moveDirection.y = 500f;
					} 
					
					// FIX
			 		if(jumpDirection == "DOWN" && jumpCount == 0) {
						if(controller.velocity.y < -100f && run && !playerDeadFall && !playerIsDive && !playerIsSlide && !playerStartedLittleJump) {
							playerStartedLittleJump = true;
							PlayerFlappyJew.Instance.LittleJump();
						}
					}
					// END FIX
					
		    		if(touchCount != 0 && !disableKeysSlide) {
						for(int i=0;i<touchCount;i++) {
							if(SlideButton.guiTexture.HitTest(Input.GetTouch(i).position)) {
								if(Input.GetTouch(i).phase == TouchPhase.Began) {
									playerSlideFromAir = true;
									PlayerFlappyJew.Instance.preventPlayerRoll = true;
								}	
							}
						}
					}
					
	 				// jumpCount is still 0 for 0.1 s after Jump and is 0 again after Salta, so
	 				// taps in the air keep calling Jump. A tap once jumpCount has reached 1 calls
	 				// Salta instead, if doubleJumpEnabled is set.
	 				if(touchCount != 0 && jumpCount == 0 && canJump) {
						for(int i=0;i<touchCount;i++) {
							if(JumpButton.guiTexture.HitTest(Input.GetTouch(i).position)) {
								if(Input.GetTouch(i).phase == TouchPhase.Began) {
									Debug.Log("Jump Not On Ground Fix - Touch");
									Jump();
									ChangeJumpButtonIcon();
								}
							}
					  	}
					} else if (touchCount != 0 && jumpCount == 1 && canJump && doubleJumpEnabled ) {
						for(int i=0;i<touchCount;i++) {
							if(JumpButton.guiTexture.HitTest(Input.GetTouch(i).position)) {
								if(Input.GetTouch(i).phase == TouchPhase.Began) {
									Salta();
									ChangeJumpButtonIcon();
								}
							}
						}
			  		}
					
					// Checking playerDeadFall means PlayerDead is called only once for a fall
					// below y -30. The check is skipped while playerInCave is set.
					if(!playerDeadFall) {
						if(transform.position.y < -30f && !playerInCave) {
							PlayerDead();
						}
			     	}
				}
				
				//hitNow
				if(hitNow) {
					hitNow = false;
					playerIsSlide = false;
					slidePressed = false;
					ChangeSlideButtonIconOff();
					
					PlayerFlappyJew.Instance.Hit();
				}
				
		   		// Which action runs is chosen in order. If the player is grounded or touched by
		   		// Kuzak, Hit runs. If airborne with canJump and kickEnabled, SpinKick runs. If
		   		// canJump is false and punchToFloorEnabled is set, the punch forces y to -400.
		   		if(run && touchCount != 0 && !disableKeysHit && PlayerMode == playerMode.Player && !Stumble) {
					for(int i=0;i<touchCount;i++) {
						if(HitButton.guiTexture.HitTest(Input.GetTouch(i).position)) {
							if(Input.GetTouch(i).phase == TouchPhase.Began) {
								if(controller.isGrounded || KuzakThouchPlayer) {
									playerIsSlide = false;
									slidePressed = false;
									ChangeSlideButtonIconOff();
									PlayerFlappyJew.Instance.Hit();
								} else if(canJump && kickEnabled) {
									PlayerFlappyJew.Instance.SpinKick();
								} else if(!canJump && punchToFloorEnabled) {
									PunchToFloor();
									moveDirection.y = punchToFloorForce;
								}
								ChangeHitButtonIcon();
							}
						}
					}
				}  else if(touchCount != 0 && continueSlide) {
					for(int i=0;i<touchCount;i++) {
						if(HitButton.guiTexture.HitTest(Input.GetTouch(i).position)) {
							if(Input.GetTouch(i).phase == TouchPhase.Began) {
								remeberHitFromSlide = true;
							}
						}
					}
				}
				
			} else {
				// On the first grounded frame after a faith-bar death, DeadFromFaithBarFn runs
				// once, because it clears the flag.
				if (controller.isGrounded) {
					if(DeadFromFaithBar) {
						DeadFromFaithBarFn();
					}
					moveDirection.x = 0f;
				}
				// isVisible is false when no camera renders the player. A new DestroyPlayer
				// coroutine starts each such frame until the object is deactivated.
				if( !renderer.isVisible ) {
					StartCoroutine( DestroyPlayer() );
				}
			}
			
			// While hanging, gravity and Move are skipped and SmoothDamp alone positions the
			// player. Example: gravity 400 takes about 6.7 units/s off y per frame at 60 fps, so a
			// 300 jump peaks after 0.75 s.
			if(!hang) {
				moveDirection.y -= gravity * Time.deltaTime;
				// MOVE
				controller.Move( moveDirection * Time.deltaTime );
			}
			
		}
	}
	
	
	
	/// <summary>
	/// Setting playerAlive to false moves Update into its dead branch. playerDeadFall stops the
	/// fall check from firing again.
	/// </summary>
	public void PlayerDead() {
		playerDeadFall = true;
		playerAlive = false;
		PlayerFlappyJew.Instance.DeadFall();
		ManagerFlappyJew.Instance.StartMenuDead();
	}
	
	/// <summary>
	/// Used only on grounded running frames to measure the real horizontal speed.
	/// </summary>
	float PlayerCurrentSpeed;
	float PlayerLastPosition;
	public bool Stumble;
	public bool KuzakNear;
	public bool KuzakThouchPlayer;
	private bool hang;
	public float HandOfGodPosX;
	public float HandOfGodPosY;
	float StumbleSpeed = 1f;
	public bool playerAlive = true;
	
	
	
	
	
	public bool playerCantDie;
	
	public bool playerNotOnGroundCanJumpFix;
	public bool playerStartedLittleJump;
	
	
	/// <summary>
	/// Deactivates the player rather than destroying it, which also stops Update.
	/// </summary>
	IEnumerator DestroyPlayer() {
		yield return new WaitForSeconds(0.2f);
		gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Example: previous 10 and now 11.5 gives "UP", while now 10.8 gives "DOWN". The stored height
	/// is updated on every call.
	/// </summary>
	private void checkJumpDirection(float positionY) {
		if (positionY > playerPositionY+1f) {
			jumpDirection = "UP";
		} else {
			jumpDirection = "DOWN";
		}
		playerPositionY = positionY;
	}
	
	private Vector3 velocity = Vector3.zero;
	float smoothTime = 0.01f;
	
	/// <summary>
	/// Sets the upward speed right away but leaves jumpCount at 0 until JumpEnumerator sets it 0.1
	/// s later.
	/// </summary>
	public void Jump() {
		
		ChangeSlideButtonIconOff();
		playerIsSlide = false;
		moveDirection.y = jumpForce;
		PlayerFlappyJew.Instance.Jump();
		StartCoroutine(JumpEnumerator());
	}
	
	private IEnumerator JumpEnumerator() {
		yield return new WaitForSeconds(0.1f);
		jumpCount = 1;
	}
	
	/// <summary>
	/// slideStayDown stays true for 1 s, so the grounded end check in Update cannot end the slide
	/// sooner.
	/// </summary>
	private void SlideStart() {
		PlayerFlappyJew.Instance.PlayerHit = false;
		slidePressed = true;
		playerIsSlide = true;
		slideStayDown = true;
		StartCoroutine(SlideStayDownCount());
		ChangeSlideButtonIconOn();
		PlayerFlappyJew.Instance.SlideStart();
	}
	
	public void SlideEnd() {
		playerIsSlide = false;
		ChangeSlideButtonIconOff();
	}
	
	private IEnumerator SlideStayDownCount() {
		yield return new WaitForSeconds(1f);
		slideStayDown = false;
	}
	
	/// <summary>
	/// Resetting jumpCount to 0 sends the next airborne tap back through Jump.
	/// </summary>
	private void Salta() {
		moveDirection.y = doubleJumpForce;
		PlayerFlappyJew.Instance.Salta();
		canJump = true;
		jumpCount = 0;
	}
	
	/// <summary>
	/// Spawns the effect 10 units above the player. After 0.7 s it restarts the run animation and
	/// sets the camera speed to 0.3.
	/// </summary>
	private void afterShake() {
		Instantiate(PlayerPunchToFloorDistanceEffect, new Vector2(transform.position.x, transform.position.y+10), transform.rotation);
		playerIsDive = false;
		StartCoroutine(afterShakeEnumerator());
	}
	
	private IEnumerator afterShakeEnumerator() {
		yield return new WaitForSeconds(0.7f);
		PlayerFlappyJew.Instance.StartRunOnGround();
		GameCameraFlappyJew.Instance.cameraSpeed = 0.3f;
	}
	
	/// <summary>
	/// The jump icon shows its "on" texture for 0.3 s, then switches back to "off".
	/// </summary>
	private void ChangeJumpButtonIcon() {
		JumpButton.guiTexture.texture = Resources.Load("Images/Gui/JumpOn") as Texture2D;
		StartCoroutine(ChangeJumpButtonIconEnumerator());
	}
	
	private IEnumerator ChangeJumpButtonIconEnumerator() {
		yield return new WaitForSeconds(0.3f);
		JumpButton.guiTexture.texture = Resources.Load("Images/Gui/JumpOff") as Texture2D;
	}
	
	/// <summary>
	/// The hit icon uses the same 0.3 s timing as the jump icon.
	/// </summary>
	private void ChangeHitButtonIcon() {
		HitButton.guiTexture.texture = Resources.Load("Images/Gui/HitOn") as Texture2D;
		StartCoroutine(ChangeHitButtonIconEnumerator());
	}
	
	private IEnumerator ChangeHitButtonIconEnumerator() {
		yield return new WaitForSeconds(0.3f);
		HitButton.guiTexture.texture = Resources.Load("Images/Gui/HitOff") as Texture2D;
	}
	
	private void ChangeSlideButtonIconOn() {
		SlideButton.guiTexture.texture = Resources.Load("Images/Gui/SlideOn") as Texture2D;
	}
	
	private void ChangeSlideButtonIconOff() {
		SlideButton.guiTexture.texture = Resources.Load("Images/Gui/SlideOff") as Texture2D;
	}
	
	/// <summary>
	/// Shows RestartOff on the slide button, then RestartOn 0.3 s later.
	/// </summary>
	private void ChangeRefreshButtonIcon() {
		SlideButton.guiTexture.texture = Resources.Load("Images/Gui/RestartOff") as Texture2D;
		StartCoroutine(ChangeRefreshButtonIconEnumerator());
	}
	
	private IEnumerator ChangeRefreshButtonIconEnumerator() {
		yield return new WaitForSeconds(0.3f);
		SlideButton.guiTexture.texture = Resources.Load("Images/Gui/RestartOn") as Texture2D;
	}
	
	private void PunchToFloor() {
		PlayerFlappyJew.Instance.PunchToFloor();
	}
	
	private void DeadFromFaithBarFn() {
		DeadFromFaithBar = false;
		PlayerFlappyJew.Instance.DeadFromFaithBarFn();
		ManagerFlappyJew.Instance.StartMenuDead();
	}
	
	/// <summary>
	/// Blocks the jump, slide and hit tap checks. The queued jumpNow and hitNow flags are not
	/// affected.
	/// </summary>
	public void DisableKeys() {
		disableKeysHit = true;
		disableKeysJump = true;
		disableKeysSlide = true;
	}
	
	public void EnableKeys() {
		disableKeysHit = false;
		disableKeysJump = false;
		disableKeysSlide = false;
	}
	
	public void PlayerBounce() {
		playerBounce = true;
		PlayerFlappyJew.Instance.Bounce();
		StartCoroutine(PlayerBounceEnumerator());
	}
	
	private IEnumerator PlayerBounceEnumerator() {
		yield return new WaitForSeconds(0.1f);
		playerBounce = false;
	}
	
	public void DisableKeysJump(bool disabled) {
		disableKeysJump = disabled;
	}
	
	public void DisableKeysSlide(bool disabled) {
		disableKeysSlide = disabled;
	}
	
	/// <summary>
	/// While hang is set, Update skips gravity and Move and pulls the player toward HandOfGodPosX
	/// and HandOfGodPosY.
	/// </summary>
	public void StartHandOfGod() {
		hang = true;
 		PlayerFlappyJew.Instance.Hang();
		GuiButtonsSlide.Instance.SlideDown();
		
	}
	
	/// <summary>
	/// Does not set playerCantDie itself. The coroutine it starts only clears the flag after 2 s.
	/// </summary>
	public void EndHandOfGod() {
		hang = false;
		PlayerFlappyJew.Instance.Dive();
		GuiButtonsSlide.Instance.SlideUp();
 		StartCoroutine("SetPlayerCantDie");
	}
	
	/// <summary>
	/// The coroutine is started and stopped by its string name, since StopCoroutine(string) only
	/// stops coroutines that were started by name.
	/// </summary>
	public void StartPlayerCantDie() {
 		playerCantDie = true;
		StopCoroutine("SetPlayerCantDie");
		StartCoroutine("SetPlayerCantDie");
	}
	
	/// <summary>
	/// Clears playerCantDie 2 s after it starts; StartPlayerCantDie stops a running one first, so
	/// a new spell lasts its full 2 s.
	/// </summary>
	public IEnumerator SetPlayerCantDie() {
		yield return new WaitForSeconds(2f);
 		playerCantDie = false;
	}
	
}
