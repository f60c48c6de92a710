/*
 * Start button driven by touch. A new touch plays the click sound, starts the player running and
 * slides the GUI buttons up. It also plays the GoButtonFx clip, and when that clip completes the
 * button destroys itself.
 */
using UnityEngine;

public class GoButton : MonoBehaviour {
	
	tk2dSpriteAnimator btnAnim;
	
	// Use this for initialization
	void Start () {
		
		btnAnim = GetComponent<tk2dSpriteAnimator>();
		
	}
	
	// Update is called once per frame
	void Update () {

		
		int fingerCount = Input.touchCount;
        if ( fingerCount > 0 )
        {       
			 // Each touch that began this frame calls OnClick, so two fingers landing in the same
			 // frame fire it twice.
			 for (int i=0; i<Input.touchCount; i++) 
			 {
			     if(Input.GetTouch(i).phase == TouchPhase.Began)
				 {
			 		   OnClick();
			 	 }
			 }
        }
	}	
	
	
	void OnClick()
	{
		if(Sound.Instance){Sound.Instance.PlayAudioClick();}
		
		Player.Instance.StartRunOnGround();	
		
		GuiButtonsSlide.Instance.SlideUp();				
		
		btnAnim.Play("GoButtonFx");
		
		//delegate
    	btnAnim.AnimationCompleted = goBtnCompleteDelegate;
	}	
	
	
	void goBtnCompleteDelegate (tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clip) {
		
		// Unhooks the callback before the object is destroyed.
		btnAnim.AnimationCompleted = null;	
		
		Destroy(gameObject);
	}
	
}
