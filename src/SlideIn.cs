/*
 * When Player enters while sliding, its keys are locked and the slide continues.
 */
using UnityEngine;

public class SlideIn : MonoBehaviour
{
	void OnTriggerEnter(Collider other)
	{
		if (other.name == "Player" && PlayerController.Instance.playerIsSlide) {
			PlayerController.Instance.DisableKeys();	
			PlayerController.Instance.continueSlide = true;
		}
	}
}
