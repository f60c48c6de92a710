/*
 * Spawns nine pipes at start, 900 units apart from x = 1000, so the last one is at 8200. Each gets
 * a random integer height from -54 to 135, because the max of the integer Random.Range is
 * exclusive. The book maximum is set to two per pipe, which is 18.
 */
using UnityEngine;

public class RandomPipesFlappyJew : MonoBehaviour {
	
	    GameObject pipe;
		int pipeNumber = 9;
		float pipePosition = 1000;
		float pipeDistance = 900;
		int posY;		
		int minY = -54;
		int maxY = 136;	

	
	void Start () {
		
		pipe = Resources.Load("Prefabs/FlappyJew/Pipe") as GameObject;
		
		for(var i=0; i<pipeNumber; i++)
		{	
		posY = Random.Range (minY, maxY);
		Instantiate(pipe, new Vector3(pipePosition, posY,0), transform.rotation);						
		pipePosition = pipePosition + pipeDistance;
		}	
		
		ScoreFlappyJew.Instance.MaxBooks = (pipeNumber*2).ToString();
		ScoreFlappyJew.Instance.MaxBooksNum = (pipeNumber*2);
		
	}

}
