/*
 * Slides the login prompt in to y 335 or out to y 930, alternating on toggle. Login and cancel
 * both slide it out, log an analytics event and load MainScreen; login also starts Facebook login.
 */
using UnityEngine;

public class LoginToFacebookWindow : MonoBehaviour {

	private bool toggle;

	public void ShowWindow(){
		Debug.Log("Show Window");
		if(toggle){		
			iTween.MoveTo(gameObject, iTween.Hash("y", 930, "time", 0.5f));
		}else{
			iTween.MoveTo(gameObject, iTween.Hash("y", 335, "time", 0.5f));
		}
		toggle = !toggle;
	}
	
	void LoginToFacebook(){
		GA.API.Design.NewEvent("FacebookLogin:Login");

		iTween.MoveTo(gameObject, iTween.Hash("y", 930, "time", 0.5f));
		toggle = !toggle;

		FacebookSNS.Instance().Login();
		Application.LoadLevel("MainScreen");

	}
	
	void CloseWindow(){
	
		GA.API.Design.NewEvent("FacebookLogin:Cancel");

		iTween.MoveTo(gameObject, iTween.Hash("y", 930, "time", 0.5f));
		toggle = !toggle;

		Application.LoadLevel("MainScreen");
	}
}
