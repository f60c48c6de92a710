/*
 * When Player enters, plays the TimeMachine animation, disables jump keys and stops the camera
 * zoom. A scene object named TimeMachine must exist at Start.
 */
using UnityEngine;

public class TimeMachineEndFlappyJew : MonoBehaviour {
	
	tk2dSpriteAnimator TimeMachine;

	void Start ()
	{		
		TimeMachine = GameObject.Find("TimeMachine").GetComponent<tk2dSpriteAnimator>();
	}
	
	void OnTriggerEnter(Collider other) 
	{		
		if (other.name == "Player")
		{		
		TimeMachine.Play();
		
		PlayerControllerFlappyJew.Instance.DisableKeysJump(true);
		
		GameCameraFlappyJew.Instance.StopCameraZoom();
		}
	}
	
}
