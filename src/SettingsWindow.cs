/*
 * Settings panel that alternates its x between -20 (open) and -150; SetMusic flips music and
 * restarts level audio, ShowMovie saves the current level under StoryScreenReturn before loading
 * StoryScreen.
 */
using UnityEngine;

public class SettingsWindow : MonoBehaviour {
	
	private bool toggle;
	
	private tk2dUIToggleButton musicState;
	
	void Start () {
		musicState = GameObject.Find("SettingsWindow/Sound").GetComponent<tk2dUIToggleButton>();
		
		if(GameSettings.Instance && GameSettings.Instance.Music){
			// The toggle's on state is the inverse of Music: music on shows the button off.
			musicState.IsOn = false;
		}else{
			musicState.IsOn = true;
		}
	}
	
	public void ShowSettings(){
		if(toggle){		
			iTween.MoveTo(gameObject, iTween.Hash("x", -150, "time", 0.5f));
		}else{
			iTween.MoveTo(gameObject, iTween.Hash("x", -20, "time", 0.5f));
		}
		toggle = !toggle;
	}
	
	public void SetMusic(){
		GameSettings.Instance.Music = !GameSettings.Instance.Music;
		GameSettings.Instance.StartLevelAudio(0);
	}
	
	public void ShowMovie(){
			
		PlayerPrefs.SetInt ("StoryScreenReturn", Application.loadedLevel);
		Application.LoadLevel("StoryScreen");
	}
	
	public void ShowInfo(){
		Debug.Log("Show Info");
	}
}
