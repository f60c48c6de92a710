/*
 * Reloads the current scene after a click sound, logging an analytics event picked by parent menu
 * name.
 */
using UnityEngine;

public class PlayAgain : MonoBehaviour {
	public void PlayLevelAgain(){
		
		if(Sound.Instance){
			Sound.Instance.PlayAudioClick();
		}
		
		if(transform.parent.name == "MenuEnd")
		{
			GA.API.Design.NewEvent("Finish:PlayAgain");
		}
		if(transform.parent.name == "MenuDead")
		{
			GA.API.Design.NewEvent("Dead:PlayAgain");
		}

		Application.LoadLevel(Application.loadedLevel);		
	}
}
