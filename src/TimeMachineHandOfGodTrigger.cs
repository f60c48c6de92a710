/*
 * When Player enters, this finds the spawned HandOfGod clone by name and sets its drop flag.
 */
using UnityEngine;

public class TimeMachineHandOfGodTrigger : MonoBehaviour
{
	private HandOfGod hand;
	void OnTriggerEnter(Collider other)
	{
		if (other.name == "Player") {
			hand = GameObject.Find("HandOfGod(Clone)").GetComponent<HandOfGod>();
			hand.drop = true;
		}
	}
	
}
