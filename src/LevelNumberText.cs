/*
 * Shows "Level " plus the current scene's build index once at start; Commit applies the text.
 */
using UnityEngine;

public class LevelNumberText : MonoBehaviour {

	
	private tk2dTextMesh levelText;
	
	// Use this for initialization
	void Start () {
		levelText = gameObject.GetComponent<tk2dTextMesh>();
		levelText.text = "Level " + Application.loadedLevel;
		levelText.Commit();
	}
}
