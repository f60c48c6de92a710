/*
 * Smooths the camera toward the point that puts Player at the fraction (viewX, viewY) of the
 * orthographic view, and snaps the size to nearSize or farSize once per zoomIn or zoomOut flag. A
 * random shake offset rides on top; StopFollow freezes the followed point, and StopCameraZoom
 * blocks later zooms.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Follows the object named Player so it sits at (viewX, viewY) of the view, in fractions; zooms and shakes.
/// </summary>
public class GameCamera : MonoBehaviour {

	public static GameCamera Instance { get; private set; }

	public float viewX = 0.3f;
	public float viewY = 0.4f;
	public float cameraSpeed = 0.3f;
	public bool enableZoom = true;
	public bool zoomIn;
	public bool zoomOut;
	public float nearSize = 384f;
	public float farSize = 450f;
	public float shakeAmount = 5f;
	public float shakeTime = 0.3f;

	Camera cam;
	Transform player;
	bool follow = true;
	Vector3 followPosition;
	Vector3 velocity = Vector3.zero;
	Vector3 shakeOffset = Vector3.zero;

	void Awake () {
		Instance = this;
	}

	void Start () {
		cam = GetComponent<Camera>();
		player = GameObject.Find("Player").transform;
		followPosition = transform.position;
	}

	void Update () {
		if (enableZoom && zoomIn) {
			cam.orthographicSize = nearSize;
			zoomIn = false;
		}
		if (enableZoom && zoomOut) {
			cam.orthographicSize = farSize;
			zoomOut = false;
		}
		if (follow) {
			// The camera's centre that puts the player at the view point (viewX, viewY).
			float height = cam.orthographicSize * 2f;
			float width = height * cam.aspect;
			// With viewX 0.3, size 384 and aspect 1.5, width is 1152, so the centre sits 0.2 *
			// 1152 = 230.4 right of the player, leaving it 30% from the left edge.
			Vector3 target = new Vector3(player.position.x - (viewX - 0.5f) * width, player.position.y - (viewY - 0.5f) * height, followPosition.z);
			followPosition = Vector3.SmoothDamp(followPosition, target, ref velocity, cameraSpeed);
		}
		// Shake is added after smoothing, so followPosition never takes in the jitter and the
		// camera is back on its path when the shake ends.
		transform.position = followPosition + shakeOffset;
	}

	public void setCameraPosition (float x, float y) {
		viewX = x;
		viewY = y;
	}

	public void Shake () {
		StartCoroutine(ShakeEnumerator());
	}

	IEnumerator ShakeEnumerator () {
		for (float t = 0; t < shakeTime; t += Time.deltaTime) {
			shakeOffset = new Vector3((Random.value - 0.5f) * 2f * shakeAmount, (Random.value - 0.5f) * 2f * shakeAmount, 0);
			yield return null;
		}
		shakeOffset = Vector3.zero;
	}

	public void StopFollow () {
		follow = false;
	}

	public void StopCameraZoom () {
		enableZoom = false;
	}
}
