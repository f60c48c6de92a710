/*
 * Loads the next build-index scene after a click sound and analytics event.
 */
using UnityEngine;

public class NextLevel : MonoBehaviour {
	public void LoadNextLevel(){
		
		if(Sound.Instance){
			Sound.Instance.PlayAudioClick();
		}
		
		GA.API.Design.NewEvent("Finish:GoToNextLevel");

		Application.LoadLevel(Application.loadedLevel+1);				
	}
}
