/*
 * Plays the player's sprite animation for each move and sets the global time scale, chaining moves
 * through tk2dSpriteAnimator completion callbacks. Most actions run at newTimeScale.
 * RunCompleteDelegate then returns to Run at regularTimeScale, clears the hit and kick flags and
 * sets flags on the PlayerControllerFlappyJew singleton. A slide shortens the CharacterController
 * and wasSlideSetPosition records this, so a later move calls setRunBoundBox to lift the player
 * and restore the height. Instance is set in Awake. Start loads effect prefabs and needs a scene
 * object named Blood.
 */
using UnityEngine;
using System.Collections;

public class PlayerFlappyJew : MonoBehaviour {
	
	
	
 	/// <summary>
 	/// Prefab spawned above the player on the death paths: Dead, DeadFall, and the completion of
 	/// DeadFromFaithBarFn.
 	/// </summary>
 	GameObject Zal;
	public tk2dSpriteAnimator playerAnimation;
	private  CharacterController controller;
	
	/// <summary>
	/// PlayerHit is set by Hit, and PlayerKick is set by Kick and SpinKick. RunCompleteDelegate and
	/// StartRunOnGround clear both.
	/// </summary>
	public bool PlayerHit, PlayerKick;
	/// <summary>
	/// True from SlideStart until setRunBoundBox runs, while the controller height is 30 rather
	/// than 77.7.
	/// </summary>
	public bool wasSlideSetPosition;
	
	public bool BoxGroundPunchToFloor;
	/// <summary>
	/// Stops Roll from restarting. RunCompleteDelegate does not clear it; only Dive, Bounce and a
	/// Messiah-mode fall do.
	/// </summary>
	public bool preventPlayerRoll;
	GameObject PlayerHitEffectBack, PlayerHitEffectFront, PlayerGotHitEffect;
	
	/// <summary>
	/// Running uses regularTimeScale and most actions use newTimeScale. PunchToFloor uses 2
	/// instead.
	/// </summary>
	public float regularTimeScale = 1.0f, newTimeScale = 1.5f;
	public bool shouldRunOnLand = true;
	
	GameObject Blood;
	Blood BloodScript;
	
	public static PlayerFlappyJew Instance { get; private set; }
	
	void Awake () 
	{
		Instance = this;		
	}

	void Start()
	{
		// Hidden until PlayerAppear turns the renderer on 0.4 s of scaled time later.
		renderer.enabled = false;
		StartCoroutine(PlayerAppear());		

		shouldRunOnLand = true;
		
		PlayerHit = false;
		PlayerKick = false;
		wasSlideSetPosition = false;
		
		BoxGroundPunchToFloor = false;
		
		Zal = Resources.Load("PrefabEffects/Zal") as GameObject;
		PlayerHitEffectBack = Resources.Load("PrefabEffects/PlayerHitEffectBack") as GameObject;
		PlayerHitEffectFront = Resources.Load("PrefabEffects/PlayerHitEffectFront") as GameObject;
		PlayerGotHitEffect = Resources.Load("PrefabEffects/PlayerGotHitEffect") as GameObject;
		
		playerAnimation = GetComponent<tk2dSpriteAnimator>();
		controller = GetComponent<CharacterController>();			
		
		// The check avoids restarting Pray if it is already playing.
		if(!playerAnimation.IsPlaying("Pray"))
		{
			playerAnimation.Play("Pray");
		}	
		
		// The Blood object must exist in the scene, because its Blood component is used directly.
		Blood = GameObject.Find("Blood");
		BloodScript = Blood.GetComponent <Blood>();
	}
	
	/// <summary>
	/// Shared landing callback for most moves. It restores the run collider if a slide left it
	/// short, resets the time scale, plays Run and clears the per-move flags. If the player is dead
	/// it does nothing and leaves itself attached.
	/// </summary>
	void RunCompleteDelegate (tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clip) {
		if(PlayerControllerFlappyJew.Instance.playerAlive){
			

			if(wasSlideSetPosition)
			{
				setRunBoundBox();				
			}
		
			PlayerControllerFlappyJew.Instance.playerIsSlide = false;
			
			// Detached so that a later clip finishing does not call back here again.
			playerAnimation.AnimationCompleted = null;
			
			Time.timeScale = regularTimeScale;
			
			if(Sound.Instance){Sound.Instance.PlayAudioLand();}
			
			playerAnimation.Play("Run");
			
			PlayerControllerFlappyJew.Instance.run = true;
			
			shouldRunOnLand = false;
			
			if(GameCameraFlappyJew.Instance.enableZoom)
			{
				GameCameraFlappyJew.Instance.zoomIn = true;
			}
			
			
			PlayerHit = false;
			PlayerKick = false;
						
			PlayerControllerFlappyJew.Instance.playerStartedLittleJump = false;	
		}
	}	
	
	/// <summary>
	/// Same run transition as RunCompleteDelegate, but with no alive check. It leaves the
	/// completion callback and playerStartedLittleJump untouched.
	/// </summary>
	public void StartRunOnGround()
	{
		if(wasSlideSetPosition)
			{
				setRunBoundBox();				
			}
		
						
		Time.timeScale = regularTimeScale;	
		
		PlayerHit = false;
		PlayerKick = false;		
		
		PlayerControllerFlappyJew.Instance.playerIsSlide = false;			
		if(Sound.Instance){Sound.Instance.PlayAudioLand();}		
		playerAnimation.Play("Run");		
		PlayerControllerFlappyJew.Instance.run = true;
		shouldRunOnLand = false;		
		if(GameCameraFlappyJew.Instance.enableZoom)
		{
			GameCameraFlappyJew.Instance.zoomIn = true;
		}		
	}
	
	
	/// <summary>
	/// Follows Salta, Kick and SpinKick by playing FallToGround with no callback after it. In
	/// Messiah mode it switches to dive and allows rolling again.
	/// </summary>
	void FallToGroundCompleteDelegate (tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clip) {
		
		playerAnimation.AnimationCompleted = null;	
		
		Time.timeScale = newTimeScale;
		
		playerAnimation.Play("FallToGround");
		
		shouldRunOnLand = true;
		
		
		if(PlayerControllerFlappyJew.Instance.PlayerMode == PlayerControllerFlappyJew.playerMode.Messiah)
		{
			PlayerControllerFlappyJew.Instance.playerIsDive = true;
			shouldRunOnLand = false;			
			
			preventPlayerRoll = false;
		}
	}
	
	/// <summary>
	/// Ignored while preventPlayerRoll is set. When the roll finishes it hands off to
	/// RunCompleteDelegate.
	/// </summary>
	public void Roll()
	{
		if(!preventPlayerRoll)
		{
			preventPlayerRoll = true;
		
			Time.timeScale = newTimeScale;
		
			playerAnimation.Play("Roll");
			
			if(GameCameraFlappyJew.Instance.enableZoom)
			{
				GameCameraFlappyJew.Instance.zoomIn = true;
			}
			
			playerAnimation.AnimationCompleted = RunCompleteDelegate; 
			
			shouldRunOnLand = false;
		}
	}	
	
	public void Jump()
	{		
		Time.timeScale = newTimeScale;	
		
		PlayerControllerFlappyJew.Instance.EnableKeys();		
		playerAnimation.Play("Jump");		
		
		// After a slide the collider is restored here too; either way Jump ending leads back to Run.
		if(wasSlideSetPosition)
			{
				setRunBoundBox();				
				playerAnimation.AnimationCompleted = RunCompleteDelegate; 
			}
		else{
			playerAnimation.AnimationCompleted = RunCompleteDelegate; 
		}
		
		shouldRunOnLand = true;				
	}	
	
	/// <summary>
	/// Starts the airborne chain Salta, then FallToGround through FallToGroundCompleteDelegate,
	/// with the camera zooming out.
	/// </summary>
	public void Salta()
	{
		Time.timeScale = newTimeScale;
		
		playerAnimation.Play("Salta");		
				
		if(GameCameraFlappyJew.Instance.enableZoom)
		{
			GameCameraFlappyJew.Instance.zoomOut = true;
		}
		
		playerAnimation.AnimationCompleted = FallToGroundCompleteDelegate;
		
		shouldRunOnLand = true;		
	}	
	
	
	/// <summary>
	/// Shortens the collider to 30 and marks wasSlideSetPosition. Jump, Hit, RunCompleteDelegate,
	/// the stumble paths or DeadFromFaithBarFn later undo this through setRunBoundBox.
	/// </summary>
	public void SlideStart()
	{
		wasSlideSetPosition = true;
		
		Time.timeScale = newTimeScale;	
		
		PlayerControllerFlappyJew.Instance.EnableKeys();
		
		if(Sound.Instance){Sound.Instance.PlayAudioSlide();}
		
		playerAnimation.Play("SlideStart");		
		
		controller.height = 30.0f;		
		
		shouldRunOnLand = false;		
		
		playerAnimation.AnimationCompleted = SlideStartCompleteDelegate;		
	}
	
	
	/// <summary>
	/// No callback is attached after SlideLoop, so nothing follows it until another method plays a
	/// clip.
	/// </summary>
	void SlideStartCompleteDelegate (tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clip) {
		
		playerAnimation.AnimationCompleted = null;	
		
		playerAnimation.Play("SlideLoop");	
	}
	
	/// <summary>
	/// Does not restore the collider itself. RunCompleteDelegate does this when SlideEnd completes,
	/// because wasSlideSetPosition is still true.
	/// </summary>
	public void SlideEnd()
	{		
		playerAnimation.Play("SlideEnd");	
		
		playerAnimation.AnimationCompleted = RunCompleteDelegate; 
	}	

	
	public void Hit()
	{		
		if(wasSlideSetPosition)
			{
				setRunBoundBox();				
			}
	
		PlayerHit = true;		
	
		Time.timeScale = newTimeScale;
		
		playerAnimation.Play("Hit");		
		
		shouldRunOnLand = false;
		
		playerAnimation.AnimationCompleted = RunCompleteDelegate;
	}
	
	
	/// <summary>
	/// Kick and SpinKick differ only in the clip played, and both end in FallToGround.
	/// </summary>
	public void Kick()
	{		
		PlayerKick = true;
	
		Time.timeScale = newTimeScale;
		
		playerAnimation.Play("Kick");		
		
		shouldRunOnLand = true;
		
		playerAnimation.AnimationCompleted = FallToGroundCompleteDelegate;
	}
	
	public void SpinKick()
	{		
		PlayerKick = true;
	
		Time.timeScale = newTimeScale;
		
		playerAnimation.Play("SpinKick");		
		
		shouldRunOnLand = true;
		
		playerAnimation.AnimationCompleted = FallToGroundCompleteDelegate;
	}	
	
	
	/// <summary>
	/// Clears the callback, so Dive has no automatic follow-up; the dive state lasts until another
	/// method changes it.
	/// </summary>
	public void Dive()
	{
		preventPlayerRoll = false;
		
		playerAnimation.AnimationCompleted = null;
		
		PlayerControllerFlappyJew.Instance.playerIsDive = true;
		
		shouldRunOnLand = false;
		
		Time.timeScale = newTimeScale;
		
		playerAnimation.Play("Dive");		
	}
	
   /// <summary>
   /// Moves the player to z = 10 and marks them dead. After this RunCompleteDelegate, PlayerGotHit
   /// and PlayerStumble do nothing. Unlike DeadFromFaithBarFn, it does not restore a slide
   /// collider.
   /// </summary>
   public void Dead()
	{		
		Vector3 position = transform.position;
		position.z = 10;	
		transform.position = position;
		
		shouldRunOnLand = false;
		
		PlayerControllerFlappyJew.Instance.playerAlive = false;
		PlayerControllerFlappyJew.Instance.run = false;		
		
		Time.timeScale = regularTimeScale;			
		
		// Zal appears 170 units above the player at z = -100.
		Instantiate(Zal, new Vector3(transform.position.x, transform.position.y + 170, -100), transform.rotation);		
		
		if(Sound.Instance){Sound.Instance.PlayAudioHaloshes();}
		
		playerAnimation.Play("Dead");		
	}
	
	public void Bounce()
	{
		playerAnimation.AnimationCompleted = null;
		
		preventPlayerRoll = false;
		
		PlayerControllerFlappyJew.Instance.playerIsDive = true;
		
		shouldRunOnLand = false;
		
		Time.timeScale = newTimeScale;
		
		// If PlayerBounce is already playing, it restarts from frame 0, so each bounce replays the
		// whole clip.
		if(playerAnimation.IsPlaying("PlayerBounce"))
		{
			playerAnimation.PlayFromFrame(0);
		}
		else
		{
		playerAnimation.Play("PlayerBounce");		
		}
			
		if(GameCameraFlappyJew.Instance.enableZoom)
		{
			GameCameraFlappyJew.Instance.zoomOut = true;
		}
	}
	
	
	/// <summary>
	/// Like Dead, but it restores a slide collider first. Zal is spawned only when the Dead clip
	/// completes, 20 units further right.
	/// </summary>
	public void DeadFromFaithBarFn()
	{
		if(wasSlideSetPosition)
			{
				setRunBoundBox();				
			}
		
		Vector3 position = transform.position;
		position.z = 10;	
		transform.position = position;
		
		shouldRunOnLand = false;
		
		PlayerControllerFlappyJew.Instance.playerAlive = false;
		PlayerControllerFlappyJew.Instance.run = false;		
		
		Time.timeScale = regularTimeScale;		
		
		if(Sound.Instance){Sound.Instance.PlayAudioHaloshes();}
		
		playerAnimation.Play("Dead");	
		
		playerAnimation.AnimationCompleted = ZalCompleteDelegate;	
	}
	
	void ZalCompleteDelegate (tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clip) {
		
		playerAnimation.AnimationCompleted = null;	
		
		Instantiate(Zal, new Vector3(transform.position.x + 20, transform.position.y + 170, -100), transform.rotation);		
	}
	
	/// <summary>
	/// Leaves playerAlive unchanged, keeps newTimeScale, and spawns Zal 200 units to the right.
	/// </summary>
	public void DeadFall()
	{		
		PlayerControllerFlappyJew.Instance.shouldShake = false;
		
		shouldRunOnLand = false;
		
		Time.timeScale = newTimeScale;		
		
		Instantiate(Zal, new Vector3(transform.position.x + 200, transform.position.y + 170, -100), transform.rotation);		
		
		if(Sound.Instance){Sound.Instance.PlayAudioHaloshes();}
		
		playerAnimation.Play("DeadFall");		
	}
	
	public void PunchToFloor()
	{
		BoxGroundPunchToFloor = true;
		
		playerAnimation.AnimationCompleted = null;
		
		shouldRunOnLand = false;
		
		PlayerControllerFlappyJew.Instance.shouldShake = true;
		
		PlayerControllerFlappyJew.Instance.run = false;
		
		// Double speed. The 0.5 s wait below is in scaled time, so at scale 2 the flag lasts about
		// 0.25 s of real time.
		Time.timeScale = 2;		
		
		if(Sound.Instance){Sound.Instance.PlayAudioPunchToFloor();}
		
		GameCameraFlappyJew.Instance.cameraSpeed = 0.1f;		
		
		playerAnimation.Play("PunchToFloor");	
		
		StartCoroutine(PunchToFloorEnumerator());
	}
	
	IEnumerator PunchToFloorEnumerator ()
    {
        yield return new WaitForSeconds(0.5f);
        // Instance is this same object whenever only one PlayerFlappyJew exists, because Awake
        // assigns it.
        Instance.BoxGroundPunchToFloor = false;
    }
	
	public void PlayerHitEffect()
	{
		// Vector2 converts to a position with z = 0. The back and front effects appear 90 and 140
		// units right and 50 units up.
		Instantiate(PlayerHitEffectBack, new Vector2(transform.position.x + 90, transform.position.y + 50), transform.rotation);
		Instantiate(PlayerHitEffectFront, new Vector2(transform.position.x + 140, transform.position.y + 50), transform.rotation);
	}
	
	public void PlayerGotHitEffectStart()
	{
		Instantiate(PlayerGotHitEffect, new Vector2(transform.position.x - 10, transform.position.y + 30), transform.rotation);		
		
		StartBlood();
	}
	
	/// <summary>
	/// Does nothing when dead, and leaves the time scale and shouldRunOnLand as they are.
	/// </summary>
	public void PlayerGotHit()
	{
		if(PlayerControllerFlappyJew.Instance.playerAlive)
		{
		playerAnimation.Play("PlayerGotHit");
		
		playerAnimation.AnimationCompleted = RunCompleteDelegate; 
		
		StartBlood();
		}
	}
	
	/// <summary>
	/// Blood is started twice here: once through PlayerGotHitEffectStart and once directly at the
	/// end.
	/// </summary>
	public void PlayerStumble()
	{
		if(PlayerControllerFlappyJew.Instance.playerAlive)
		{
			if(wasSlideSetPosition)
			{
				setRunBoundBox();				
			}
			
		PlayerGotHitEffectStart();
		if(Sound.Instance){Sound.Instance.PlayAudioStumble();}
		
		shouldRunOnLand = false;
		Time.timeScale = newTimeScale;
		
		playerAnimation.Play("StumbleFull");
		
		playerAnimation.AnimationCompleted = RunCompleteDelegate; 
		
		PlayerControllerFlappyJew.Instance.Stumble = true;
		
		StartBlood();
		}
	}	
	
	/// <summary>
	/// Chains Stumble, then StumbleSlide, then Run through callbacks. Unlike PlayerStumble it
	/// leaves the time scale unchanged.
	/// </summary>
	void PlayerStumbleSlide()
	{
		if(PlayerControllerFlappyJew.Instance.playerAlive)
		{
			if(wasSlideSetPosition)
			{
				setRunBoundBox();				
			}
			
		PlayerGotHitEffectStart();
		if(Sound.Instance){Sound.Instance.PlayAudioStumble();}
		shouldRunOnLand = false;
		playerAnimation.Play("Stumble");
		
		playerAnimation.AnimationCompleted = StumbleSlideCompleteDelegate;
		
		
		StartBlood();
		}
	}
	
	
	/// <summary>
	/// Plays StumbleRun and passes the next completion on to RunCompleteDelegate.
	/// </summary>
	void StumbleRunCompleteDelegate (tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clip) {
		
		playerAnimation.AnimationCompleted = null;			
		
		playerAnimation.Play("StumbleRun");
		
		playerAnimation.AnimationCompleted = RunCompleteDelegate;		
	}
	
	void StumbleSlideCompleteDelegate (tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clip) {
		
		playerAnimation.AnimationCompleted = null;	
		
		playerAnimation.Play("StumbleSlide");
		
		playerAnimation.AnimationCompleted = RunCompleteDelegate;		
	}
	
	/// <summary>
	/// Undoes SlideStart. It clears the flag, lifts the player 20 units while the height grows from
	/// 30 to 77.7, and raises playerNotOnGroundCanJumpFix for 0.5 s of scaled time.
	/// </summary>
	void setRunBoundBox()
	{
		wasSlideSetPosition = false;			
		
		Vector3 position = transform.position;			
		position.y += 20;				
		transform.position = position;			
	
		controller.height = 77.7f;
		
		PlayerControllerFlappyJew.Instance.playerNotOnGroundCanJumpFix = true;		
		StartCoroutine(SetPlayerNotOnGroundCanJumpFix());
	}
	
	/// <summary>
	/// If setRunBoundBox runs again within 0.5 s, the earlier coroutine still clears the flag on
	/// its own schedule.
	/// </summary>
	IEnumerator SetPlayerNotOnGroundCanJumpFix ()
    {
        yield return new WaitForSeconds(0.5f);
        PlayerControllerFlappyJew.Instance.playerNotOnGroundCanJumpFix = false;
    }
	
	IEnumerator PlayerAppear ()
    {
        yield return new WaitForSeconds(0.4f);
        renderer.enabled = true;
    }
	
	void StartBlood()
	{
		BloodScript.StartBlood();
	}
	
	/// <summary>
	/// Leaves the completion callback and the time scale as they were.
	/// </summary>
	public void Hang()
	{
		playerAnimation.Play("Hang");
		
		if(GameCameraFlappyJew.Instance.enableZoom)
		{
			GameCameraFlappyJew.Instance.zoomOut = true;
		}
	}
	
	/// <summary>
	/// Reuses the FallToGround clip but returns to Run when it ends, unlike the chain that starts
	/// with Salta.
	/// </summary>
	public void LittleJump()
	{
		playerAnimation.Play("FallToGround");
		
		shouldRunOnLand = true;
		
		playerAnimation.AnimationCompleted = RunCompleteDelegate; 
	}
}
