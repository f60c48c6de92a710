/*
 * Sets the player's kickEnabled flag when an object named Player enters this trigger.
 */
using UnityEngine;

public class EnableKick : MonoBehaviour {

	
	void OnTriggerEnter(Collider other) 
	{		
		if (other.name == "Player")
		{	
		PlayerController.Instance.kickEnabled = true;	
		}
	}		
	
}
