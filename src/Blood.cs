using UnityEngine;

/// <summary>
/// The blood effect on the object "Blood": hidden until StartBlood plays its clip once.
/// </summary>
public class Blood : MonoBehaviour {

	tk2dSpriteAnimator animator;

	void Start () {
		animator = GetComponent<tk2dSpriteAnimator>();
		animator.AnimationCompleted = BloodCompleted;
		renderer.enabled = false;
	}

	public void StartBlood () {
		renderer.enabled = true;
		animator.Play();
	}

	void BloodCompleted (tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clip) {
		renderer.enabled = false;
	}
}
