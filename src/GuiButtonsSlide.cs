using UnityEngine;

/// <summary>
/// On the HUD object "GUI": slides the touch buttons into and out of view and turns each button on.
/// </summary>
public class GuiButtonsSlide : MonoBehaviour {

	public static GuiButtonsSlide Instance { get; private set; }

	public float upY = 0f;
	public float downY = -1f;

	GUITexture JumpButton;
	GUITexture HitButton;
	GUITexture SlideButton;

	void Awake () {
		Instance = this;
	}

	void Start () {
		JumpButton = GameObject.Find("JumpButton").guiTexture;
		HitButton = GameObject.Find("HitButton").guiTexture;
		SlideButton = GameObject.Find("SlideButton").guiTexture;
	}

	public void SlideUp () {
		iTween.MoveTo(gameObject, iTween.Hash("y", upY, "time", 0.5f));
	}

	public void SlideDown () {
		iTween.MoveTo(gameObject, iTween.Hash("y", downY, "time", 0.5f));
	}

	public void EnableJump () {
		JumpButton.enabled = true;
	}

	public void EnableHit () {
		HitButton.enabled = true;
	}

	public void EnableSlide () {
		SlideButton.enabled = true;
	}
}
