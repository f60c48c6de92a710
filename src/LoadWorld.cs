/*
 * Button handler that loads the scene named in Level. On the start screen it first needs a known
 * Facebook user id; without one it rechecks login state once a second until it arrives, then
 * either logs in and loads or shows the login window. Elsewhere it logs analytics events for
 * returns to the levels menu from the end or death menus before loading.
 */
using UnityEngine;
using System.Collections;

public class LoadWorld : MonoBehaviour {

	public string Level;
	private LoginToFacebookWindow FacebookWindow;

	
	void Start () {
		if(Application.loadedLevelName == "StartScreen")
		{
			// Looked up only on the start screen, the one place ShowWindow is reached.
			FacebookWindow = GameObject.Find("LoginToFacebookWindow").GetComponent<LoginToFacebookWindow>();
		}
	}

	
	public void LoadThisWorld () {
			if(Application.loadedLevelName == "StartScreen")
			{
				if (InitFacebook.Instance.userId == null || InitFacebook.Instance.userId == string.Empty) {
					Debug.Log ("LeaderBoardAPI UserId is NULL, Start FacebookSNS Login");
					CheckUserLoggedIn();
				}
				else {
					Debug.Log ("LeaderBoardAPI UserId Exist: " + InitFacebook.Instance.userId);
					Application.LoadLevel(Level);
				}
			}
			else
			{
				
				if(Level == "LevelsMenu")
				{
					if(transform.parent.name == "MenuEnd")
					{
						GA.API.Design.NewEvent("Finish:GoToLevelsScreen");
					}
					if(transform.parent.name == "MenuDead")
					{
						GA.API.Design.NewEvent("Dead:GoToLevelsScreen");
					}
				}
	
				Application.LoadLevel(Level);
			}
	}

	private void CheckUserLoggedIn() {
		//Check Logged In
		if (!InitFacebook.Instance.userLoggedInArived) {
			StartCoroutine (WaitAndCheckUserLoggedIn ());
			return;
		} else {
			if (InitFacebook.Instance.userLoggedIn){
				FacebookSNS.Instance().Login();
				Application.LoadLevel(Level);
			}
			else{
				FacebookWindow.ShowWindow();
			}
		}
	}
	
	private IEnumerator WaitAndCheckUserLoggedIn() {
		yield return new WaitForSeconds(1f);
		CheckUserLoggedIn ();
	}
}
