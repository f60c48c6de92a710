/*
 * Alternately bounces the credits window in to y 335 and slides it out to y 930; CloseWindow
 * always slides out and flips toggle.
 */
using UnityEngine;

public class ShowCredits : MonoBehaviour {
	private bool toggle;

	void ShowWindow(){
				
		if(!toggle){		
			iTween.MoveTo(gameObject, iTween.Hash("y", 335, "time", 1f, "easetype", "easeOutBounce"));
		}else{
			iTween.MoveTo(gameObject, iTween.Hash("y", 930, "time", 0.5f));
		}
		toggle = !toggle;
	}
	
	void CloseWindow(){
		iTween.MoveTo(gameObject, iTween.Hash("y", 930, "time", 0.5f));
		toggle = !toggle;
	}
}
