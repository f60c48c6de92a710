/*
 * Level exit. When Player touches it, it plays the door and swaps the level audio for the
 * time-machine sound. It then deactivates the player controller's object, shows and plays the
 * effect, and starts the end menu.
 */
using UnityEngine;

public class TimeMachineDoorFlappyJew : MonoBehaviour {

	private tk2dSpriteAnimator Door;
	GameObject Effect;
	tk2dSpriteAnimator EffectAnim;
	int CurrentLevel;
		
	void Start ()
	{
		Door = GetComponent<tk2dSpriteAnimator>();
		Effect = GameObject.Find("TimeMachineEffect");		
		EffectAnim = Effect.GetComponent<tk2dSpriteAnimator>();		
		// Hidden until the player reaches the door.
		Effect.renderer.enabled = false;		
	}
	
	
	void OnTriggerEnter(Collider other) 
	{		
		if (other.name == "Player")
		{		
		Door.Play();
			
		       // Level audio is stopped only when a Sound instance exists.
		       if (Sound.Instance)
                {
                   GameSettings.Instance.StopLevelAudio();
				   
                   Sound.Instance.PlayAudioTimeMachine();
                }		
		
		PlayerControllerFlappyJew.Instance.gameObject.SetActive(false);
		
		Effect.renderer.enabled = true;
		EffectAnim.Play();			
		ManagerFlappyJew.Instance.StartMenuEnd();
		}
	}	
}
