/*
 * When Player enters after a slide press, this restores keys and ends the slide on both the
 * PlayerController and Player singletons.
 */
using UnityEngine;

public class SlideOut : MonoBehaviour {

	void OnTriggerEnter(Collider other)
	{
		if (other.name == "Player" && PlayerController.Instance.slidePressed) {
			PlayerController.Instance.EnableKeys();	
			PlayerController.Instance.continueSlide = false;
			PlayerController.Instance.slidePressed = false;
			PlayerController.Instance.SlideEnd();
			Player.Instance.SlideEnd();
			// Jump or hit requests remembered during the slide become jumpNow or hitNow so they
			// fire after it; both can be set together.
			if(PlayerController.Instance.remeberJumpFromSlide || PlayerController.Instance.remeberHitFromSlide){
				if(PlayerController.Instance.remeberJumpFromSlide){
					PlayerController.Instance.remeberJumpFromSlide = false;
					PlayerController.Instance.jumpNow = true;
				}
				if(PlayerController.Instance.remeberHitFromSlide){
					PlayerController.Instance.remeberHitFromSlide = false;
					PlayerController.Instance.hitNow = true;
				}
			}
		}
	}
}
