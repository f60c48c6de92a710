/*
 * Stops the game camera from following once Player enters this trigger.
 */
using UnityEngine;

public class TimeMachineCamera : MonoBehaviour {

	void OnTriggerEnter(Collider other)
	{
		if (other.name == "Player") {
			GameCamera.Instance.StopFollow();
		}
	}
}
