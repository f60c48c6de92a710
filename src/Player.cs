/*
 * Drives the player's sprite through a chain of animation clips. Each action method plays a tk2d
 * clip, sets the global Time.timeScale and usually registers an AnimationCompleted handler that
 * picks the next clip. Most chains end in RunCompleteDelegate, which returns to Run at
 * regularTimeScale and clears the hit and kick flags. Kick, SpinKick and Salta pass through
 * FallToGroundCompleteDelegate first. State is shared through this class's public flags and by
 * writing directly to the PlayerController, GameCamera and Sound singletons. Sliding shrinks the
 * CharacterController, and setRunBoundBox is the one place that restores it.
 */
using UnityEngine;
using System.Collections;

public class Player : MonoBehaviour {
	/// <summary>
	/// Set in Awake, so other scripts such as Dive can call the action methods from their Start or
	/// trigger callbacks.
	/// </summary>
	public static Player Instance{get; private set;}

	GameObject Zal;

	public tk2dSpriteAnimator playerAnimation;

	private CharacterController controller;
	public bool PlayerHit;
	public bool PlayerKick;
	public bool wasSlideSetPosition;
	public bool BoxGroundPunchToFloor;

	/// <summary>
	/// Set by Roll to block repeated rolls; only Dive, Bounce and a Messiah-mode fall clear it
	/// again.
	/// </summary>
	public bool preventPlayerRoll;

	/// <summary>
	/// Time.timeScale is global, so these values also speed up or slow down all other scaled game
	/// time; PunchToFloor uses its own fixed 2.
	/// </summary>
	public float regularTimeScale = 1f;
	public float newTimeScale = 1.5f;

	/// <summary>
	/// True after actions that leave the player airborne (Jump, Salta, Kick, SpinKick, LittleJump,
	/// falling) and false after the others; landing in Run clears it.
	/// </summary>
	public bool shouldRunOnLand=true;

	GameObject PlayerHitEffectBack;
	GameObject PlayerHitEffectFront;

	GameObject PlayerGotHitEffect;

	GameObject Blood;
	Blood BloodScript;

	void Awake()
	{
		Instance = this;
	}

	void Start () {
		// Hidden for the first 0.4 seconds of scaled time, until PlayerAppear shows it.
		renderer.enabled = false;
		StartCoroutine(PlayerAppear());
		
		shouldRunOnLand = true;
		PlayerHit = false;
		PlayerKick = false;
		wasSlideSetPosition = false;
		BoxGroundPunchToFloor = false;

		// Prefabs are loaded once here and instantiated later by the death and hit-effect methods.
		Zal = Resources.Load("PrefabEffects/Zal") as GameObject;

		PlayerHitEffectBack = Resources.Load("PrefabEffects/PlayerHitEffectBack") as GameObject;
		PlayerHitEffectFront = Resources.Load("PrefabEffects/PlayerHitEffectFront") as GameObject;

		PlayerGotHitEffect = Resources.Load("PrefabEffects/PlayerGotHitEffect") as GameObject;


		playerAnimation = GetComponent<tk2dSpriteAnimator>();
		controller = GetComponent<CharacterController>();

		if(!playerAnimation.IsPlaying("Pray"))
		{
			playerAnimation.Play("Pray");
		}

		// Needs a scene object named Blood that has a Blood component, because BloodScript is used
		// by every hit and stumble.
		Blood = GameObject.Find("Blood");
		BloodScript = Blood.GetComponent<Blood>();
	}

	/// <summary>
	/// Shared end-of-action handler. It does nothing once playerAlive is false, so a death that
	/// happens mid-action never returns to Run.
	/// </summary>
	private void RunCompleteDelegate(tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clip)
	{
		if(PlayerController.Instance.playerAlive)
		{
			if(wasSlideSetPosition)
			{
				setRunBoundBox();
			}

			PlayerController.Instance.playerIsSlide=false;
			// Detached before Run starts so this handler doesn't run again when the Run clip
			// completes.
			playerAnimation.AnimationCompleted= null;
			Time.timeScale = regularTimeScale;
			if(Sound.Instance)
			{
				Sound.Instance.PlayAudioLand();
			}
			playerAnimation.Play("Run");
			PlayerController.Instance.run = true;
			shouldRunOnLand = false;
			if(GameCamera.Instance.enableZoom)
			{
				GameCamera.Instance.zoomIn = true;
			}
			PlayerHit = false;
			PlayerKick = false;


			PlayerController.Instance.playerStartedLittleJump = false;
		}
	}
	
	/// <summary>
	/// Same landing steps as RunCompleteDelegate, but with no alive check and no handler reset, for
	/// callers that land without waiting for a clip to finish.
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
		
		PlayerController.Instance.playerIsSlide=false;
		
		if(Sound.Instance)
		{
			Sound.Instance.PlayAudioLand();
		}
		playerAnimation.Play("Run");
		PlayerController.Instance.run = true;
		shouldRunOnLand = false;
		if(GameCamera.Instance.enableZoom)
		{
			GameCamera.Instance.zoomIn = true;
		}
	}
	
	/// <summary>
	/// FallToGround gets no completion handler, so leaving it takes a later call such as
	/// StartRunOnGround.
	/// </summary>
	private void FallToGroundCompleteDelegate(tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clip)
	{
		playerAnimation.AnimationCompleted= null;
		Time.timeScale = newTimeScale;
		playerAnimation.Play("FallToGround");

		shouldRunOnLand = true;

		// In Messiah mode the fall counts as a dive: no run on landing, and rolling is allowed
		// again.
		if(PlayerController.Instance.PlayerMode == PlayerController.playerMode.Messiah)
		{
			PlayerController.Instance.playerIsDive = true;
			shouldRunOnLand = false;
			preventPlayerRoll = false;
		}
	}
	
	/// <summary>
	/// Roll speeds up time, zooms in, and hands back to Run when its clip ends.
	/// </summary>
	public void Roll()
	{
		if(!preventPlayerRoll)
		{
			preventPlayerRoll = true;
			Time.timeScale = newTimeScale;
			playerAnimation.Play("Roll");
			if(GameCamera.Instance.enableZoom)
			{
				GameCamera.Instance.zoomIn = true;
			}
			playerAnimation.AnimationCompleted = RunCompleteDelegate;
			shouldRunOnLand = false;
		}
	}
	
	public void Jump()
	{
		Time.timeScale = newTimeScale;

		PlayerController.Instance.EnableKeys();

		playerAnimation.Play("Jump");

		// After a slide the hitbox is restored too; either way Jump ending leads back to Run, not
		// to a slide clip's handler.
		if(wasSlideSetPosition)
		{
			setRunBoundBox();
			playerAnimation.AnimationCompleted = RunCompleteDelegate;

		}
		else
		{
			playerAnimation.AnimationCompleted = RunCompleteDelegate;
		}

		shouldRunOnLand = true;
	}
	
	/// <summary>
	/// Unlike Jump, this zooms the camera out and chains through FallToGround, not straight to Run.
	/// </summary>
	public void Salta()
	{
		Time.timeScale = newTimeScale;
		playerAnimation.Play("Salta");
		if(GameCamera.Instance.enableZoom)
		{
			GameCamera.Instance.zoomOut = true;
		}
		playerAnimation.AnimationCompleted = FallToGroundCompleteDelegate;

		shouldRunOnLand = true;
	}
	
	/// <summary>
	/// wasSlideSetPosition marks the shrunken 30-unit hitbox; any later setRunBoundBox restores it.
	/// </summary>
	public void SlideStart()
	{
		wasSlideSetPosition = true;

		Time.timeScale = newTimeScale;

		PlayerController.Instance.EnableKeys();

		if(Sound.Instance)
		{
			Sound.Instance.PlayAudioSlide();
		}
		playerAnimation.Play("SlideStart");
		controller.height=30f;

		shouldRunOnLand = false;

		playerAnimation.AnimationCompleted = SlideStartCompleteDelegate;
	}
	
	/// <summary>
	/// SlideLoop gets no handler, so the slide lasts until SlideEnd is called.
	/// </summary>
	private void SlideStartCompleteDelegate(tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clip)
	{
		playerAnimation.AnimationCompleted= null;
		playerAnimation.Play("SlideLoop");
	}
	
	/// <summary>
	/// The hitbox is not restored here; RunCompleteDelegate does it because wasSlideSetPosition is
	/// still set.
	/// </summary>
	public void SlideEnd()
	{
		playerAnimation.Play("SlideEnd");
		playerAnimation.AnimationCompleted = RunCompleteDelegate;
	}
	
	public void Hit()
	{
		if(wasSlideSetPosition )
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
	/// Kick and SpinKick differ only in the clip they play.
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
	/// Clearing the handler stops an earlier action's handler from firing when the Dive clip ends.
	/// </summary>
	public void Dive()
	{
		preventPlayerRoll = false;

		playerAnimation.AnimationCompleted = null; 
		PlayerController.Instance.playerIsDive=true;
		shouldRunOnLand = false;

		Time.timeScale = newTimeScale;
		playerAnimation.Play("Dive");

	}

	/// <summary>
	/// Once playerAlive is false, any RunCompleteDelegate still attached does nothing when this
	/// clip ends. Zal spawns 170 units above the player at z -100.
	/// </summary>
	public void Dead()
	{

		Vector3 position = transform.position;
		position.z = 10f;
		transform.position = position;

		shouldRunOnLand = false;

		PlayerController.Instance.playerAlive = false;
		PlayerController.Instance.run =false;
		Time.timeScale = regularTimeScale;
		Instantiate(Zal, new Vector3(transform.position.x,transform.position.y+170,-100),transform.rotation);

		if(Sound.Instance)
		{
			Sound.Instance.PlayAudioHaloshes();
		}

		playerAnimation.Play("Dead");
	}

	/// <summary>
	/// If the bounce clip is already playing it restarts from frame 0, so repeated bounces each
	/// show the whole clip.
	/// </summary>
	public void Bounce()
	{
		playerAnimation.AnimationCompleted = null; 

		preventPlayerRoll = false;
		PlayerController.Instance.playerIsDive=true;
		shouldRunOnLand = false;

		Time.timeScale = newTimeScale;

		if(playerAnimation.IsPlaying("PlayerBounce"))
		{
		    playerAnimation.PlayFromFrame(0);
		}
		else
		{
		   playerAnimation.Play("PlayerBounce");
		}

		if(GameCamera.Instance.enableZoom)
		{
			GameCamera.Instance.zoomOut = true;
		}

	}

	/// <summary>
	/// Unlike Dead, this restores the slide hitbox and spawns Zal only after the Dead clip
	/// completes, 20 units to the right.
	/// </summary>
	public void DeadFromFaithBarFn()
	{
		if(wasSlideSetPosition )
		{
			setRunBoundBox();
		}
		
		
		Vector3 position = transform.position;
		position.z = 10f;
		transform.position = position;
		
		shouldRunOnLand = false;

		PlayerController.Instance.playerAlive = false;
		PlayerController.Instance.run =false;
		Time.timeScale = regularTimeScale;
		
		if(Sound.Instance)
		{
			Sound.Instance.PlayAudioHaloshes();
		}
		
		playerAnimation.Play("Dead");
		playerAnimation.AnimationCompleted = ZalCompleteDelegate;


	}

	 void ZalCompleteDelegate(tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clip)
	{
		playerAnimation.AnimationCompleted = null;
		Instantiate(Zal, new Vector3(transform.position.x+20,transform.position.y+170,-100),transform.rotation);
	}

	/// <summary>
	/// Unlike the other deaths, this keeps newTimeScale, leaves playerAlive unchanged and spawns
	/// Zal 200 units to the right.
	/// </summary>
	public void DeadFall()
	{
 
		PlayerController.Instance.shouldShake=false;
		shouldRunOnLand = false;

		Time.timeScale = newTimeScale;
		Instantiate(Zal, new Vector3(transform.position.x+200,transform.position.y+170,-100),transform.rotation);

		if(Sound.Instance)
		{
			Sound.Instance.PlayAudioHaloshes();
		}

		playerAnimation.Play("DeadFall");
	}

	/// <summary>
	/// BoxGroundPunchToFloor stays true for 0.5 seconds of scaled time; at the timeScale of 2 set
	/// here, that is about 0.25 real seconds if the scale doesn't change.
	/// </summary>
	public void PunchToFloor()
	{

		BoxGroundPunchToFloor = true;

		playerAnimation.AnimationCompleted=null;
		shouldRunOnLand = false;

		PlayerController.Instance.shouldShake=true;
		PlayerController.Instance.run =false;
		Time.timeScale = 2f;

		if(Sound.Instance)
		{
			Sound.Instance.PlayAudioPunchToFloor();
		}


		GameCamera.Instance.cameraSpeed = 0.1f;

		playerAnimation.Play("PunchToFloor");

		StartCoroutine(PunchToFloorEnumerator());
	}
	
	IEnumerator PunchToFloorEnumerator()
	{
		yield return new WaitForSeconds(0.5f);

		Instance.BoxGroundPunchToFloor=false;
	}

	/// <summary>
	/// Both effects spawn at fixed offsets ahead of the player; Vector2 places them at z 0.
	/// </summary>
	public void PlayerHitEffect()
	{
		Instantiate(PlayerHitEffectBack, new Vector2(transform.position.x+90, transform.position.y+50), transform.rotation);

		Instantiate(PlayerHitEffectFront, new Vector2(transform.position.x+140, transform.position.y+50), transform.rotation);
	}

	public void PlayerGotHitEffectStart()
	{
		Instantiate(PlayerGotHitEffect, new Vector2(transform.position.x-10, transform.position.y+30), transform.rotation);

		StartBlood();
	}

	/// <summary>
	/// No timeScale change or hitbox restore here, unlike PlayerStumble.
	/// </summary>
	public void PlayerGotHit()
	{
		if(PlayerController.Instance.playerAlive)
		{
			playerAnimation.Play("PlayerGotHit");
			playerAnimation.AnimationCompleted = RunCompleteDelegate;

			StartBlood();
		}
	}

	public void PlayerStumble()
	{
		if(PlayerController.Instance.playerAlive)
		{

			if(wasSlideSetPosition )
			{
				setRunBoundBox();
			}

			PlayerGotHitEffectStart();

			if(Sound.Instance)
			{
				Sound.Instance.PlayAudioStumble();
			}

			shouldRunOnLand = false;

			Time.timeScale = newTimeScale;
			
			playerAnimation.Play("StumbleFull");
			playerAnimation.AnimationCompleted = RunCompleteDelegate;

			PlayerController.Instance.Stumble = true;

			StartBlood();
		}
	}


	private void PlayerStumbleSlide()
	{
		if(PlayerController.Instance.playerAlive)
		{
			if(wasSlideSetPosition )
			{
				setRunBoundBox();
			}

			PlayerGotHitEffectStart();

			if(Sound.Instance)
			{
				Sound.Instance.PlayAudioStumble();
			}

			shouldRunOnLand = false;

			playerAnimation.Play("Stumble");
			playerAnimation.AnimationCompleted = StumbleSlideCompleteDelegate;

			StartBlood();
		}
	}

	private void StumbleRunCompleteDelegate(tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clip)
	{
		playerAnimation.AnimationCompleted= null;
		playerAnimation.Play("StumbleRun");
		playerAnimation.AnimationCompleted = RunCompleteDelegate;
	}

	 void StumbleSlideCompleteDelegate(tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clip)
	{
		playerAnimation.AnimationCompleted= null;
		playerAnimation.Play("StumbleSlide");
		playerAnimation.AnimationCompleted = RunCompleteDelegate;
	}

	/// <summary>
	/// Lifts the transform 20 units as the height returns from 30 to 77.7. It also sets
	/// playerNotOnGroundCanJumpFix for 0.5 seconds of scaled time.
	/// </summary>
	private void setRunBoundBox()
	{
		wasSlideSetPosition = false;
		
		Vector3 position = transform.position;
		position.y += 20f;
		transform.position = position;
		
		controller.height=77.7f;
		
		PlayerController.Instance.playerNotOnGroundCanJumpFix = true;
		StartCoroutine(SetPlayerNotOnGroundCanJumpFix());
	}

	/// <summary>
	/// If setRunBoundBox runs again within 0.5 seconds, the earlier coroutine clears the flag
	/// before the later one finishes.
	/// </summary>
	IEnumerator SetPlayerNotOnGroundCanJumpFix()
	{
		yield return new WaitForSeconds(0.5f);
		PlayerController.Instance.playerNotOnGroundCanJumpFix = false;
	}

	IEnumerator PlayerAppear()
	{
		yield return new WaitForSeconds(0.4f);
		renderer.enabled = true;
	}

	private void StartBlood()
	{
		BloodScript.StartBlood();
	}

	/// <summary>
	/// Only changes the clip and zoom; no handler is set, so another call must end the hang.
	/// </summary>
	public void Hang()
	{
		playerAnimation.Play("Hang");
		if(GameCamera.Instance.enableZoom)
		{
			GameCamera.Instance.zoomOut = true;
		}
	}

	/// <summary>
	/// Reuses the FallToGround clip but attaches RunCompleteDelegate, so the little jump returns to
	/// Run by itself.
	/// </summary>
	public void LittleJump()
	{
		playerAnimation.Play("FallToGround");

		shouldRunOnLand = true;

		playerAnimation.AnimationCompleted = RunCompleteDelegate;
	}
}
