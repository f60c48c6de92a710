/*
 * In Start, builds a URL from the key and starts downloading an image, then shows part of it as
 * this object's sprite.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ShowImage : MonoBehaviour {

	/*Secret key for dude info*/ 
	private string secretKey;
	/*Url to dude info */
	private string url;
	private GameObject image;
	Texture2D tex; 
	
	// Use this for initialization
	void Start () {
		secretKey = "YOUR_SECRET_KEY";
		url  = "https://images.example/yii/angryjew/index.php/"+secretKey+"/0";
		
		GetImage();
	}
	
	void GetImage()
	{
		WWW response = new WWW(url);
		
		StartCoroutine(GetServerRespond(response));
	}
	
	IEnumerator GetServerRespond(WWW www)
	{
		// Yielding the WWW suspends the coroutine until the download finishes; the sprite then
		// takes the bottom-left 50x50 pixels, pivoted at its bottom-left corner.
		yield return www;
		SpriteRenderer renderer = this.gameObject.GetComponent<SpriteRenderer>();
		
		renderer.sprite = Sprite.Create(www.texture, new Rect(0, 0, 50, 50), new Vector2(0, 0));
	}
}
