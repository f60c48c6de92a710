/*
 * Calls EnableHit on the GuiButtonsSlide instance when an object named Player enters this trigger.
 */
using UnityEngine;

public class EnableHit : MonoBehaviour {
	
	void OnTriggerEnter(Collider other) 
	{		
		if (other.name == "Player")
		{	
		GuiButtonsSlide.Instance.EnableHit();	
		}
	}	
}
