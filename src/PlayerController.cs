/*
 * Drives the runner each frame through a CharacterController. While the player is alive, it reads
 * touches on the jump, slide and hit GUI buttons, turns them into a 2D move direction, and hands
 * animations and effects to Player.Instance. Grounded frames reset the jump counters and apply
 * running speed, stumbling and slide timing. Airborne frames handle double jumps, slides queued
 * for landing, bounces and death by falling below y -30. Gravity and the move run at the end of
 * every frame unless the Hand of God hang is active, which eases the player to a fixed point
 * instead. Short coroutines clear timed flags and restore button icons.
 */
using UnityEngine;
using System.Collections;

public class PlayerController : MonoBehaviour 
{
	/// <summary>
	/// Assigned in Awake, which Unity runs before any Start, so other scripts can reach this
	/// controller from their own Start.
	/// </summary>
	public static PlayerController Instance { get; private set; }
		
	//Move player
	public int speed = 380;
	public int jumpForce = 300;
	public int doubleJumpForce = 300;
	public int messiahJumpForce = 400;
	public int messiahDoubleJumpForce = 400;
	public int punchToFloorForce = -400;
	/// <summary>
	/// Taken off the vertical speed per second in Update; a 300 jump stops rising after 300 / 400 =
	/// 0.75 s.
	/// </summary>
	public int gravity = 400;
	public int originalJumpForce;
	public int originalDoubleJumpForce;
	public bool run;
	/// <summary>
	/// Velocity in units per second: x is rebuilt on grounded running frames, y builds up under
	/// gravity, and Update moves by it times deltaTime.
	/// </summary>
	private Vector2 moveDirection = Vector2.zero;
	public CharacterController controller;
	/// <summary>
	/// True from the last grounded frame until Salta spends it on the double jump; the hit button
	/// also reads it to choose between a kick and a punch to the floor.
	/// </summary>
	private bool canJump = true;
	/// <summary>
	/// 0 on the ground and set to 1 by JumpEnumerator 0.1 s after a jump; the air branch allows the
	/// double jump only at 1.
	/// </summary>
	public int jumpCount;
	
	//Collisions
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

	//Tracking Jump Direction
	public string jumpDirection;
	private float playerPositionY;
	
	//Animations in Game
	public bool shouldShake;
	
	//FaithBar
	public bool DeadFromFaithBar;
	
	/// <summary>
	/// These gate the jump, slide and hit touch handlers; DisableKeys and EnableKeys set all three,
	/// and the jump and slide ones can also be set on their own.
	/// </summary>
	private bool disableKeysJump;
	private bool disableKeysSlide;
	private bool disableKeysHit;
	public bool punchToFloorEnabled = true;
	public bool kickEnabled = true;
	public bool doubleJumpEnabled = true;
	
	public bool playerAlive = true;
	public bool PopUp;
	
	//Guis
	private GUITexture JumpButton;
	private GameObject JumpButtonObj;
	private GUITexture HitButton;
	private GameObject HitButtonObj;
	private GUITexture SlideButton;
	private GameObject SlideButtonObj;
	
	private GameObject PlayerPunchToFloorDistanceEffect;

	//Player Bounce
	public bool playerBounce;
	
	//Destroy Players
	public int HitPower = 1;
	public int KickPower = 2;
	public int PunchToFloorPower = 3;
	public int punchDistanceKill = 400;
	
	//Special Items
	public enum playerMode {Player, Messiah};
	public playerMode PlayerMode;
	
	//Stumble
	public bool Stumble;
	/// <summary>
	/// Overwritten to 1.8 in Start and multiplied by speed to give the stumbling horizontal speed.
	/// </summary>
	private float StumbleSpeed = 1f;

	//Zabojca
	public bool KuzakNear;
	public bool KuzakThouchPlayer;
	
	//HandOfGod
	private bool hang;
	public float HandOfGodPosX;
	public float HandOfGodPosY;
	public bool playerCantDie;
	private float smoothTime = 0.01f;
	private Vector3 velocity = Vector3.zero; 

	//IsGrounded Player - Double Jump not possible
	public bool playerNotOnGroundCanJumpFix;

	//Little Jump if on the ground
	public bool playerStartedLittleJump;
	
	//PlayerCurrentSpeed
	private float PlayerCurrentSpeed;
	private float PlayerLastPosition;
	
	void Awake()
	{
		Instance = this;
	}
	
	// Use this for initialization
	void Start () 
	{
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
		StumbleSpeed = 1.8f;
		
		PlayerMode = playerMode.Player;
		
		KuzakNear = false;
		KuzakThouchPlayer = false;
		
		playerCantDie = false;
		
		playerNotOnGroundCanJumpFix = false;
		
		playerStartedLittleJump = false;

		// Snapshots of the jump forces as configured when Start runs.
		originalJumpForce = jumpForce;
		originalDoubleJumpForce = doubleJumpForce;
		
		PlayerPunchToFloorDistanceEffect = Resources.Load("PrefabEffects/PlayerPunchToFloorDistanceEffect") as GameObject;
		
		// Start needs objects named JumpButton, HitButton and SlideButton in the scene; Update
		// hit-tests touches against their GUITexture.
		JumpButtonObj = GameObject.Find("JumpButton");
        JumpButton = JumpButtonObj.guiTexture;
        
        HitButtonObj = GameObject.Find("HitButton");
        HitButton = HitButtonObj.guiTexture;
        
        SlideButtonObj = GameObject.Find("SlideButton");
        SlideButton = SlideButtonObj.guiTexture;
        
		controller = GetComponent<CharacterController>();
		// Seeds checkJumpDirection, so the first frame compares against the start height.
		playerPositionY = transform.position.y;	
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(gameObject.activeSelf)
		{
			// Runs before the alive check, so jumpDirection is current on every frame, dead or
			// alive.
			checkJumpDirection(transform.position.y);
		    
		    if(playerAlive)
		    {
		    	// Pins z to 0 on each living frame; the hang block below then overrides it with
		    	// -100.
		    	Vector3 position = transform.position;
	            position.z = 0;
	            transform.position = position;
		    
		        int count = Input.touchCount;
		        
		        //Hand Of God
		        if(hang)
		        {        
		            transform.position = new Vector3(transform.position.x, transform.position.y, -100);
		            Vector3 targetPosition = new Vector3(HandOfGodPosX, HandOfGodPosY, -100);
		            // With smoothTime 0.01 the damping brings the player to the hand's point
		            // within a few frames; velocity carries the damping state from one call to the
		            // next.
		            transform.position = Vector3.SmoothDamp(transform.position, targetPosition, ref velocity, smoothTime);
		        }
		        
		        if (controller.isGrounded == true) 
			    {
			    	
			    	//Shake camea after jump button on floor
			    	if(shouldShake)
			    	{
			    		// Cleared before shaking, so the effect and camera shake happen once per
			    		// landing.
			    		shouldShake = false;
			    		GameCamera.Instance.Shake();
						afterShake();
			    	}
			    	
					//Start Blinking Messiah Texture
					if(PlayerMode == playerMode.Messiah)
					{
						// Blinking starts 700 units before the Messiah distance runs out. For
						// example, with start 1000 and end distance 3000, blinking starts past x
						// 3300 and the mode ends past x 4000. MessiahStartBlink keeps the loop
						// from restarting every frame.
						if(transform.position.x - SpecialItems.Instance.messiahStartDistance > SpecialItems.Instance.messiahEndDistance-700 && MessiahStartBlink == false)
						{
							MessiahStartBlink = true;
							SpecialItems.Instance.StartMessiahBlinkLoop();	
						}
					}
					//Back to player mode - End Messiah Mode
					if(PlayerMode == playerMode.Messiah)
					{
						// This is only checked on grounded frames, so a player who is airborne
						// past the end distance stays Messiah until landing.
						if(transform.position.x - SpecialItems.Instance.messiahStartDistance > SpecialItems.Instance.messiahEndDistance)
						{
							MessiahStartBlink = false;
							SpecialItems.Instance.BeginPlayerMode();	
						}
					}
					
					// Every landing restores both the first jump and the double jump.
					jumpCount = 0;
					canJump = true;
					
					if(run)
					{
						//Run
						moveDirection = new Vector2(1, 0);
						
						//Stumble
						if(Stumble)
						{
							moveDirection = new Vector2(StumbleSpeed, 0);
							
							// At 1.8 this gives 1.8, 1.6, 1.4 and so on; once it goes below zero
							// the stumble ends and the speed resets to 1.8 for the next one.
							StumbleSpeed -= 0.2f;
							if(StumbleSpeed < 0)
							{
								Stumble = false;
								StumbleSpeed = 1.8f;
							}
						}
						
						// Resetting to (1, 0) also zeroes the vertical speed on each grounded
						// frame, so gravity adds only a small downward step, which keeps
						// isGrounded true. x becomes 380, or 1.8 × 380 = 684 on the first stumble
						// frame.
						moveDirection *= speed;
						
						//GetPlayerCurrentSpeed
						PlayerCurrentSpeed = (transform.position.x - PlayerLastPosition) / Time.deltaTime;
						PlayerLastPosition = transform.position.x;
						// Exactly zero means x did not change; the direction then gets a y of 0.1,
						// which is 38 upward at speed 380, unless KuzakNear is set.
						if(PlayerCurrentSpeed == 0)
						{
							if(KuzakNear == false)
							{
								//Keep Running
								moveDirection = new Vector2(1, 0.1f);
								moveDirection *= speed;
							}
						}
						
						// Restarts the run animation on landing unless a slide from the air is
						// pending; otherwise a dive landing turns into a roll.
						if(Player.Instance.playerAnimation.IsPlaying("Run") == false && Player.Instance.shouldRunOnLand == true && playerSlideFromAir == false)
						{
							Player.Instance.StartRunOnGround();
						}
						else if(playerIsDive == true && playerSlideFromAir == false)
						{
							Player.Instance.Roll();
							playerIsDive = false;
						}
						
						//jumpNow After Roll - Slide
						if(jumpNow)
						{
							// jumpNow is public; when it is set, the jump fires on the next
							// grounded running frame and drops the slide press.
							jumpNow = false;
							slidePressed = false;
							Jump();
							ChangeJumpButtonIcon();
						}
						
						// First jump only: it needs jumpCount 0, jump keys enabled and no stumble,
						// and TouchPhase.Began makes a held finger jump just once.
						if (count != 0 && jumpCount == 0 && disableKeysJump == false && Stumble == false)
						{
							for (int i = 0; i < count; i++) 
							{
								if (JumpButton.guiTexture.HitTest(Input.GetTouch(i).position))
								{
									if (Input.GetTouch(i).phase == TouchPhase.Began) 
									{
										slidePressed = false;
										Jump();
										ChangeJumpButtonIcon();
									}
								}
							}
						}
						else if(count != 0 && continueSlide == true)
						{
							for (int i = 0; i < count; i++) 
							{
								if (JumpButton.guiTexture.HitTest(Input.GetTouch(i).position))
								{
									if (Input.GetTouch(i).phase == TouchPhase.Began) 
									{
										// During a continued slide a jump tap is only remembered;
										// this class never clears the flag, and here it only keeps
										// the slide-end branch from running.
										remeberJumpFromSlide = true;
									}
								}
							}
						}
						
						//Slide From Air
						if(playerSlideFromAir == true)
						{
							// A slide tapped in the air starts on the first grounded running
							// frame.
							playerSlideFromAir = false;
							SlideStart();
							ChangeSlideButtonIconOn();
						}
						
						//Slide Down
						if(count != 0 && slidePressed == false && slideStayDown == false && playerIsSlide == false && disableKeysSlide == false && Stumble == false && Instance.PlayerMode == playerMode.Player)
						{
							// Slides start only in Player mode, never as Messiah, and not while
							// one is already held.
							for (int i = 0; i < count; i++) 
							{
								if (SlideButton.guiTexture.HitTest(Input.GetTouch(i).position))
								{
									if (Input.GetTouch(i).phase == TouchPhase.Began) 
									{
										SlideStart();
									}
								}
							}
						}
						else if(slidePressed == true && slideStayDown == false && continueSlide == false && disableKeysSlide == false && Stumble == false && remeberHitFromSlide == false && remeberJumpFromSlide == false)
						{
							// The slide ends by itself once its 1 s hold has run out and no
							// continue, jump or hit is pending, so a ground slide lasts at least 1
							// s.
							Debug.Log("SlideEnd Stream Touch");
							slidePressed = false;
							SlideEnd();
							Player.Instance.SlideEnd();
						}
					}
					else
					{
						// When not running, x stops, but y still takes gravity below.
						moveDirection.x = 0;
					}
				} 
				else 
				{	
					//Bounce
					if(playerBounce)
					{
						 // Held at 500 on every airborne frame while playerBounce is true, which
						 // PlayerBounce keeps for 0.1 s.
						 moveDirection.y = 500;
					}
					
					// DOWN also covers no rise at all, so with jumpCount 0 this means the player
					// left the ground without jumping.
					if(jumpDirection == "DOWN" && jumpCount == 0)
					{
						if(this.controller.velocity.y < -100 && run && playerDeadFall == false && playerIsDive == false && playerIsSlide == false && playerStartedLittleJump == false)
						{
							// This class never clears the flag, so this little jump happens only
							// once here.
							playerStartedLittleJump = true;
							Player.Instance.LittleJump();	
						}
					}
					
					
					
					//Slide From Air
					if(count != 0 && disableKeysSlide == false)
					{
						for (int i = 0; i < count; i++) 
						{
							if (SlideButton.guiTexture.HitTest(Input.GetTouch(i).position))
							{
								if (Input.GetTouch(i).phase == TouchPhase.Began) 
								{
									// Only sets the flag; the slide itself waits for landing.
									playerSlideFromAir = true;	
									
									Player.Instance.preventPlayerRoll = true;
								}
							}
						}
					}
					
					//jumpCount 0 - JumpFirst
					//jumpCount 1 - JumpSecond(Double Jump)
					//Double Jump not possible when player is going down
					if(count != 0 && jumpCount == 0 && canJump == true && playerNotOnGroundCanJumpFix == true)
					{
						// A first jump in the air is allowed only when playerNotOnGroundCanJumpFix
						// has been set from outside; otherwise an airborne player can only double
						// jump.
						for (int i = 0; i < count; i++) 
						{
							if (JumpButton.guiTexture.HitTest(Input.GetTouch(i).position))
							{
								if (Input.GetTouch(i).phase == TouchPhase.Began) 
								{
									Debug.Log("Jump Not On Ground Fix - Touch");
									Jump();								
									ChangeJumpButtonIcon();
								}
							}
						}
					}
					//Double Jump
					else if(count != 0 && jumpCount == 1 && canJump == true && doubleJumpEnabled)
					{
						// The double jump needs jumpCount 1, which arrives 0.1 s after the first
						// jump, and canJump, which Salta clears until the next landing.
						for (int i = 0; i < count; i++) 
						{
							if (JumpButton.guiTexture.HitTest(Input.GetTouch(i).position))
							{
								if (Input.GetTouch(i).phase == TouchPhase.Began) 
								{
									Salta();
									ChangeJumpButtonIcon();
								}
							}
						}
					}
					
					if(playerDeadFall == false)
					{
						//Dead - On Hole
						if(transform.position.y < -30 && playerInCave == false)
						{
							// Falling below y -30 outside a cave kills the player once;
							// playerDeadFall keeps the death menu from opening again.
							playerDeadFall = true;
							playerAlive = false;
							Player.Instance.DeadFall();
						    Manager.Instance.StartMenuDead();
						}
					}
					
				}
				
				//Hit After Roll - Slide
				if(hitNow)
				{
					// hitNow is public; a hit queued through it runs on any living frame, grounded
					// or not, and ends any slide.
					hitNow = false;
					playerIsSlide = false;
					slidePressed = false;
					ChangeSlideButtonIconOff();
					Player.Instance.Hit();
				}
				
				//Hit from Normal Mode
				if(run == true && count != 0 && disableKeysHit == false && PlayerMode == playerMode.Player && Stumble == false)
				{
					// The action depends on state: on the ground or when touched by Kuzak it hits,
					// airborne before the double jump it spin kicks, and after the double jump it
					// punches to the floor.
					for (int i = 0; i < count; i++) 
					{
						if (HitButton.guiTexture.HitTest(Input.GetTouch(i).position))
						{
							if (Input.GetTouch(i).phase == TouchPhase.Began) 
							{
								if(this.controller.isGrounded == true || KuzakThouchPlayer == true)
								{
									playerIsSlide = false;
									slidePressed = false;
									ChangeSlideButtonIconOff();
									Player.Instance.Hit();
								}
								else if(canJump == true && kickEnabled == true) //Kick
								{
									Player.Instance.SpinKick();
								}
								else if(!canJump == true && punchToFloorEnabled == true)//Punch To Floor
								{
									PunchToFloor();
									// Replaces the vertical speed, so the player drops at 400
									// units per second at once, however fast it was rising.
									moveDirection.y = punchToFloorForce;
								}
								
								ChangeHitButtonIcon();
							}
						}
					}
				}
				//Hit After Roll - Slide Continue
				else if(count != 0 && continueSlide == true)
				{
					// Reached only when the normal hit branch is off; a hit tap during a continued
					// slide is remembered, and this class never clears it.
					for (int i = 0; i < count; i++) 
					{
						if (HitButton.guiTexture.HitTest(Input.GetTouch(i).position))
						{
							if (Input.GetTouch(i).phase == TouchPhase.Began) 
							{
								remeberHitFromSlide = true;
							}
						}
					}
				}
			}
			else //Player Not Alive
			{
                // Once a dead player is grounded, a faith bar death is handled once and horizontal
                // motion stops; gravity and the move still run below.
                if (controller.isGrounded == true) 
			    {
			    	if(DeadFromFaithBar == true)
					{
						DeadFromFaithBarFn();	
					}
			    	moveDirection.x = 0;
			    } 
				//Destroy Player
				if(!renderer.isVisible)
				{
					// Deactivating the object 0.2 s after it leaves the screen also stops Update.
					StartCoroutine(DestroyPlayer());
				}
			}
			
			if(hang == false)
			{
				// Runs dead or alive unless hanging; at 50 frames a second, gravity 400 takes 8
				// off the vertical speed each frame.
				moveDirection.y -= gravity * Time.deltaTime;
	        	controller.Move(moveDirection * Time.deltaTime);
			}
		}	
	}
	
	IEnumerator DestroyPlayer()
	{
		yield return new WaitForSeconds(0.2f);
		gameObject.SetActive(false);
	}
	
	private void checkJumpDirection(float positionY)//Track jump Direction
	{
		// UP only when y rose more than 1 unit since the last frame: 10 to 11.5 is UP, while 10 to
		// 10.5 or standing still is DOWN.
		if(positionY > playerPositionY + 1)
		{
			jumpDirection = "UP";
		}
		else
		{
			jumpDirection = "DOWN";
		}
		
		playerPositionY = positionY;
	}
	
	public void Jump()
	{   
		ChangeSlideButtonIconOff();
		playerIsSlide = false;
		// Sets the vertical speed outright, so a jump starts at 300 however fast the player was
		// falling.
		moveDirection.y = jumpForce;
		Player.Instance.Jump();
		// jumpCount stays 0 for 0.1 s, and a grounded frame in that window resets it anyway.
		StartCoroutine(JumpEnumerator());
	}
	
	IEnumerator JumpEnumerator()
	{   
		yield return new WaitForSeconds(0.1f);
		jumpCount = 1;
	}
	
	private void SlideStart()
	{
		Player.Instance.PlayerHit = false;
		slidePressed = true;
		playerIsSlide = true;
		slideStayDown = true;
		// Holds slideStayDown for 1 s, the minimum time before the grounded branch may end the
		// slide.
		StartCoroutine(SlideStayDownCount());
		ChangeSlideButtonIconOn();
		Player.Instance.SlideStart();
	}
	
	public void SlideEnd()
	{
		playerIsSlide = false;
		ChangeSlideButtonIconOff();
	}
	
	IEnumerator SlideStayDownCount()
	{
		yield return new WaitForSeconds(1f);
		slideStayDown = false;
	}
	
	private void Salta()
	{   
	    // Spends the double jump until the next grounded frame resets canJump.
	    canJump = false;
		moveDirection.y = doubleJumpForce;
		Player.Instance.Salta();
	}
	
	//Shake Functions
	private void afterShake()
	{
		// The landing effect appears 10 units above the player; 0.7 s later the run animation
		// resumes and the camera speed is set to 0.3.
		Instantiate(PlayerPunchToFloorDistanceEffect, new Vector2(transform.position.x,transform.position.y+10), transform.rotation);
		playerIsDive = false;
		StartCoroutine(afterShakeEnumerator());	
	}
	
	IEnumerator afterShakeEnumerator()
	{   
		yield return new WaitForSeconds(0.7f);
		Player.Instance.StartRunOnGround();
		GameCamera.Instance.cameraSpeed = 0.3f;
    }
	
	//Change Guis Textures
    private void ChangeJumpButtonIcon()
    {
        // Shows the pressed icon, and the coroutine puts the Off texture back after 0.3 s.
        JumpButton.guiTexture.texture = (Texture2D)Resources.Load("Images/Gui/JumpOn");
        StartCoroutine(ChangeJumpButtonIconEnumerator());
    }
    
    IEnumerator ChangeJumpButtonIconEnumerator()
	{   
		yield return new WaitForSeconds(0.3f);
		JumpButton.guiTexture.texture = (Texture2D)Resources.Load("Images/Gui/JumpOff");
    }
    
    private void ChangeHitButtonIcon()
    {
        HitButton.guiTexture.texture = (Texture2D)Resources.Load("Images/Gui/HitOn");
        StartCoroutine(ChangeHitButtonIconEnumerator());
    }
    
    IEnumerator ChangeHitButtonIconEnumerator()
	{   
		yield return new WaitForSeconds(0.3f);
		HitButton.guiTexture.texture = (Texture2D)Resources.Load("Images/Gui/HitOff");
    }
    
    
    private void ChangeSlideButtonIconOn()
    {   
		SlideButton.guiTexture.texture = (Texture2D)Resources.Load("Images/Gui/SlideOn");
    }
    
    private void ChangeSlideButtonIconOff()
    { 
		SlideButton.guiTexture.texture = (Texture2D)Resources.Load("Images/Gui/SlideOff");
	}
	
    private void ChangeRefreshButtonIcon()
    {
        SlideButton.guiTexture.texture = (Texture2D)Resources.Load("Images/Gui/RestartOff");
        StartCoroutine(ChangeRefreshButtonIconEnumerator());
    }
    
    IEnumerator ChangeRefreshButtonIconEnumerator()
	{   
		yield return new WaitForSeconds(0.3f);
		SlideButton.guiTexture.texture = (Texture2D)Resources.Load("Images/Gui/RestartOn");
    }
    
	//PunchToFloor
	private void PunchToFloor()
	{
		Player.Instance.PunchToFloor();
	}
	
	//FaithBar
	private void DeadFromFaithBarFn()
	{
		DeadFromFaithBar = false;
		Player.Instance.DeadFromFaithBarFn();
		Manager.Instance.StartMenuDead();
	}
	
	//DisableKeys
	public void DisableKeys()
	{
		disableKeysHit = true;
		disableKeysJump = true;
		disableKeysSlide = true;
	}
	
	//EnableKeys
	public void EnableKeys()
	{
		disableKeysHit = false;
		disableKeysJump = false;
		disableKeysSlide = false;
	}
	
	//Bounce
	public void PlayerBounce()
	{
		playerBounce = true;
		Player.Instance.Bounce();
		StartCoroutine(PlayerBounceEnumerator());
	}
	
	IEnumerator PlayerBounceEnumerator()
	{   
		yield return new WaitForSeconds(0.1f);
		playerBounce = false;
	}
	
	//Zabojca
	public void DisableKeysJump(bool disabled)
	{
		disableKeysJump = disabled;
	}
	public void DisableKeysSlide(bool disabled)
	{
		disableKeysSlide = disabled;
	}
	
	//StartHandOfGod
	public void StartHandOfGod()
	{
		// hang stops gravity and the move in Update until EndHandOfGod clears it.
		hang = true;
		Player.Instance.Hang();
		GuiButtonsSlide.Instance.SlideDown();
	}
	
	//EndHandOfGod
	public void EndHandOfGod()
	{
		hang = false;
		Player.Instance.Dive();
		GuiButtonsSlide.Instance.SlideUp();
		// Started by name so that StopCoroutine with the same string in StartPlayerCantDie can
		// cancel it; it clears playerCantDie after 2 s.
		StartCoroutine("SetPlayerCantDie");
	}
	
	//Player Can't Die
	public void StartPlayerCantDie()
	{
		playerCantDie = true;
		
		// A running timer is stopped first, so it can't cut this new spell short.
		StopCoroutine("SetPlayerCantDie");
		StartCoroutine("SetPlayerCantDie");
	}
	
	//Player Can't Die
	public IEnumerator SetPlayerCantDie()
	{
		yield return new WaitForSeconds(2.0f);
		playerCantDie = false;
	}
	
	//MessiahStartBlink
	private bool MessiahStartBlink;
	
	//Raycast
	public bool CheckIfGroundDown()
	{
		// True when any collider lies within 1000 units straight below the player's position.
		return Physics.Raycast(transform.position, -Vector3.up, 1000);
	}
}
