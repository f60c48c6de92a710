/*
 * While a level loads, covers the whole screen with loadingTexture, stretched, on every GUI pass.
 */
using UnityEngine;

public class LoadingScreen : MonoBehaviour {

	public Texture loadingTexture;
	
	void OnGUI()
   {
   	  	if (Application.isLoadingLevel)
   	  	{
			GUI.DrawTexture(new Rect(0,0,Screen.width, Screen.height), loadingTexture, ScaleMode.StretchToFill);
		}
	}
}
