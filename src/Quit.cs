/*
 * Forces landscape-left orientation and quits when Escape is pressed.
 */
using UnityEngine;

public class Quit : MonoBehaviour {
	
	void Start () {
		
		
		Screen.orientation = ScreenOrientation.LandscapeLeft;

	}

	void Update () {


		if (Input.GetKeyDown(KeyCode.Escape))
			Application.Quit();
	}

}
