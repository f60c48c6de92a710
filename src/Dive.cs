/*
 * Player entering this trigger starts its dive and repositions the camera.
 */
using UnityEngine;

public class Dive : MonoBehaviour {

	void OnTriggerEnter(Collider other)
	{
		if(other.name == "Player")
		{
			Player.Instance.Dive();

			GameCamera.Instance.setCameraPosition(0.2f,0.6f);

		}
	}

}
