/*
 * Shows a popup when the player enters this trigger and closes it on a later touch. Start finds
 * the HUD objects and the popup named "PopUp" plus PopUpNum, then hides the popup. Entering,
 * unless jumping upward, stops the run, hides the HUD and animates the window in; after wait
 * seconds canClose is set, and from then the first touch that begins hides the popup, restores the
 * HUD and resumes running.
 */
using UnityEngine;
using System.Collections;

public class PopUpTrigger : MonoBehaviour {
	public string PopUpNum;
	private GameObject PopUp;
	private bool ShowMe;
	
	private GameObject MyGUI;
	private GameObject PowerBar;
	private GameObject Score;
	private GameObject Books;
	private GameObject Halas;
	
	private Transform Rabbi;
	private Transform Window;
	
	private bool canClose;
	private float wait = 1.0f;

	
	// Use this for initialization
	void Start () {
		
		MyGUI = GameObject.Find("GUI");
		PowerBar = GameObject.Find("PowerBar");
		Score = GameObject.Find("Score");
		Books = GameObject.Find("Books");
		Halas = GameObject.Find("Halas");
		
		ShowMe = false;
		PlayerController.Instance.PopUp = false;
		PopUp = GameObject.Find("PopUp"+PopUpNum);
		// GameObject.Find does not return inactive objects, so the popup must start active in the
		// scene and is hidden only after being found.
		PopUp.SetActive(false);		
		
		Rabbi = PopUp.transform.Find("Rabbi");
		Window = PopUp.transform.Find("Window");		
		canClose = false;
	}
	
	// Update is called once per frame
	void Update () {


		// Touches during the first wait seconds after opening are ignored because canClose is
		// still false.
		if (Input.touchCount > 0 && ShowMe && canClose) 
		{
			for (var i = 0; i < Input.touchCount; ++i) 
			{
				if (Input.GetTouch(i).phase == TouchPhase.Began) 
				{
					ShowMe = false;
					canClose = false;
					PlayerController.Instance.PopUp = false;
					PopUp.SetActive(false);		
					PlayerController.Instance.run = true;
					
					GUIenable();
				}
			}
		}	
	}
	
	void OnTriggerEnter (Collider other) {	
		if(other.name == "Player" && PlayerController.Instance.jumpDirection != "UP")
		{
			ShowMe = true;
			PlayerController.Instance.PopUp = true;
			PopUp.SetActive(true);
			PlayerController.Instance.run = false;
			Player.Instance.playerAnimation.AnimationCompleted = null;

			GUIdisable();		
			PopUpAnimationIn();
			
			StartCoroutine(TimeToClose());
		}
	}
	
	void PopUpAnimationIn(){
		iTween.MoveTo(Window.gameObject, iTween.Hash("y", 300, "time", 1f, "easetype", "easeOutBounce"));
		iTween.MoveTo(Rabbi.gameObject, iTween.Hash("x", 900, "time", 1f, "delay", 0.8f));
	}
	
	void GUIdisable(){
		if(Sound.Instance){
			Sound.Instance.PlayAudioPopUp();
		}
		
		MyGUI.SetActive(false);
		PowerBar.SetActive(false);
		Score.SetActive(false);
		Books.SetActive(false);
		Halas.SetActive(false);
	}
	
	void GUIenable(){
		MyGUI.SetActive(true);
		PowerBar.SetActive(true);
		Score.SetActive(true);
		Player.Instance.StartRunOnGround();
		Books.SetActive(true);
		Halas.SetActive(true);
	}	
	
	IEnumerator TimeToClose(){
		yield return new WaitForSeconds(wait);
		canClose = true;
	}
}
