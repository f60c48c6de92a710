/*
 * Holds the Messiah mode flag and its distances, and blinks the Player every 0.1 s near the mode's
 * end. BeginPlayerMode ends the mode, restoring visibility and jump forces on whichever controller
 * is present.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Messiah mode state: the distances it runs between, the player's blink near its end, and the way back to player mode.
/// </summary>
public class SpecialItems : MonoBehaviour {

	public static SpecialItems Instance { get; private set; }

	public bool MessiahMode;
	public float messiahStartDistance;
	public float messiahEndDistance;

	GameObject player;
	bool blinking;

	void Awake () {
		Instance = this;
	}

	void Start () {
		player = GameObject.Find("Player");
	}

	public void StartMessiahBlinkLoop () {
		blinking = true;
		StartCoroutine(MessiahBlinkEnumerator());
	}

	IEnumerator MessiahBlinkEnumerator () {
		// Clearing blinking stops the loop at its next wake-up, without one more toggle.
		while (blinking) {
			player.renderer.enabled = !player.renderer.enabled;
			yield return new WaitForSeconds(0.1f);
		}
	}

	public void BeginPlayerMode () {
		MessiahMode = false;
		blinking = false;
		// The renderer is forced on because the blink may have stopped while it was hidden.
		player.renderer.enabled = true;
		// The runner controller is used when it exists; otherwise the flappy controller is.
		if (PlayerController.Instance) {
			PlayerController.Instance.PlayerMode = PlayerController.playerMode.Player;
			PlayerController.Instance.jumpForce = PlayerController.Instance.originalJumpForce;
			PlayerController.Instance.doubleJumpForce = PlayerController.Instance.originalDoubleJumpForce;
		} else {
			PlayerControllerFlappyJew.Instance.PlayerMode = PlayerControllerFlappyJew.playerMode.Player;
			PlayerControllerFlappyJew.Instance.jumpForce = PlayerControllerFlappyJew.Instance.originalJumpForce;
			PlayerControllerFlappyJew.Instance.doubleJumpForce = PlayerControllerFlappyJew.Instance.originalDoubleJumpForce;
		}
	}
}
