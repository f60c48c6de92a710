/*
 * Turns on the player's double jump when an object named Player enters this trigger.
 */
using UnityEngine;

public class EnableDoubleJump : MonoBehaviour {
	
	void OnTriggerEnter(Collider other) 
	{		
	    if (other.name == "Player")
		{		
		PlayerController.Instance.doubleJumpEnabled = true;
		}
	}
}
