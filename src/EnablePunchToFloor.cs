/*
 * Sets the player's punchToFloorEnabled flag when an object named Player enters this trigger.
 */
using UnityEngine;

public class EnablePunchToFloor : MonoBehaviour {
	

	void OnTriggerEnter(Collider other) 
	{		
		if (other.name == "Player")
		{	
			PlayerController.Instance.punchToFloorEnabled = true;
		}
	}	
}
