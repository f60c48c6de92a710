/*
 * Stops the game camera from following once an object named Player enters.
 */
using UnityEngine;

public class TimeMachineCameraFlappyJew : MonoBehaviour {

	void OnTriggerEnter(Collider other) 
	{		
		if (other.name == "Player")
		{		
			GameCameraFlappyJew.Instance.StopFollow();
		}
	}
}
