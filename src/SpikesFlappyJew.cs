/*
 * Kills a living Player on contact and takes one life. The alive check keeps later contacts from
 * costing more lives.
 */
using UnityEngine;

public class SpikesFlappyJew : MonoBehaviour {
	
	
	void OnTriggerEnter(Collider other) 
	{		
		if ((other.name == "Player") && (PlayerControllerFlappyJew.Instance.playerAlive))
		{
			PlayerControllerFlappyJew.Instance.PlayerDead();
			ScoreFlappyJew.Instance.ChangeFaithBar(-1);
		}
	}
	
}
