/*
 * Calls EnableJump on the GuiButtonsSlide instance when an object named Player enters this
 * trigger.
 */
using UnityEngine;

public class EnableJump : MonoBehaviour {
	
	void OnTriggerEnter(Collider other) 
	{		
	    if (other.name == "Player")
		{		
		GuiButtonsSlide.Instance.EnableJump();	
					
		}
	}
}
