/*
 * Calls EnableSlide on the GuiButtonsSlide instance when an object named Player enters this
 * trigger.
 */
using UnityEngine;

public class EnableSlide : MonoBehaviour {
	
	void OnTriggerEnter(Collider other) 
	{		
		if (other.name == "Player")
		{	
		GuiButtonsSlide.Instance.EnableSlide();	
					
		}
	}
}
