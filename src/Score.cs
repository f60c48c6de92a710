/*
 * Keeps the level's lives, books, halas and points and writes them to the HUD text meshes. Awake
 * publishes the singleton before other scripts' Start; Start counts Book and Hala tagged objects
 * as totals, finds HUD objects and loads floating score prefabs. FixedUpdate flags the player dead
 * once lives drop below one while running outside Messiah mode, and refreshes texts: endless adds
 * distance to score, regular shows collected over total. Collect maps a score key to points and
 * spawns the matching prefab at the pickup.
 */
using UnityEngine;
using System.Collections.Generic;

public class Score : MonoBehaviour {

	public static Score Instance { get; private set; }
	
	public GUIStyle style;
	
	public int topScore;
	
	public int MaxHalasNum;
	public string MaxHalas;	
	public int MaxBooksNum;
	public string MaxBooks;
	
	private GameObject Books;
	private tk2dTextMesh BooksNum;
	
	private GameObject Halas;
	private tk2dTextMesh HalasNum;	
	
	private GameObject MyScore;
	private tk2dTextMesh ScoreText;
	
	private GameObject Life1;
	private GameObject Life2;
	private GameObject Life3;
	
	public int life = 3;
	public int books = 0;
	public int halas = 0;
	public int score = 0;
	public int distance = 0;
	
	private GameObject Score10;
	private GameObject Score20;
	private GameObject Score25;
	private GameObject Score50;
	private GameObject Score75;
	private GameObject Score100;
	private GameObject Score250;
	
	private static Dictionary<string, int> dd;


	void Awake(){
		Instance = this;
	}

	// Use this for initialization
	void Start () {
		
		// Totals are counted once at Start, so objects spawned later are not included.
		MaxBooksNum = GameObject.FindGameObjectsWithTag("Book").Length;
		MaxBooks = GameObject.FindGameObjectsWithTag("Book").Length.ToString();
		Books = GameObject.Find("BooksNum");
		BooksNum = Books.GetComponent<tk2dTextMesh>();
		
		MyScore = GameObject.Find("tk2dCameraGui/Score");
		ScoreText = MyScore.GetComponent<tk2dTextMesh>();
		
		
		// Halas and HalasNum exist only outside endless mode; FixedUpdate uses them only in that
		// branch too.
		if(!Manager.Instance.endless){
			MaxHalasNum = GameObject.FindGameObjectsWithTag("Hala").Length;
			MaxHalas = GameObject.FindGameObjectsWithTag("Hala").Length.ToString();
			Halas = GameObject.Find("HalasNum");
			HalasNum = Halas.GetComponent<tk2dTextMesh>();
		}
		
		
		
		Life1 = GameObject.Find("Life1");
		Life2 = GameObject.Find("Life2");
		Life3 = GameObject.Find("Life3");
		
		Score10 = Resources.Load("Score/Score10") as GameObject;
		Score20 = Resources.Load("Score/Score20") as GameObject;
		Score25 = Resources.Load("Score/Score25") as GameObject;
		Score50 = Resources.Load("Score/Score50") as GameObject;
		Score75 = Resources.Load("Score/Score75") as GameObject;
		Score100 = Resources.Load("Score/Score100") as GameObject;
		Score250 = Resources.Load("Score/Score250") as GameObject;
		
		if(Manager.Instance.endless){
			// Endless starts with the lives bought in the store, regular always with 3.
			life = StoreData.Instance.TotalLives;
		}else{
			life = 3;
		}
			
		// Adding zero just syncs the three life icons to the starting count.
		ChangeFaithBar(0);
	}
	
	void FixedUpdate () {
		
		if(PlayerController.Instance.run && !SpecialItems.Instance.MessiahMode && life < 1 && PlayerController.Instance.playerAlive)
		{
			PlayerController.Instance.playerAlive = false;
			PlayerController.Instance.DeadFromFaithBar = true;
		}
		
		if(Manager.Instance.endless){
			// One distance point per 50 units of x: at x 2600 distance is 52, added to collected
			// score.
			distance = (int)(Player.Instance.transform.position.x / 50);
			
			BooksNum.text = books.ToString();
			ScoreText.text = "Score: " + (distance+score).ToString();
		}else{
			BooksNum.text = books.ToString()+"/"+MaxBooks;
			
			HalasNum.text = halas.ToString()+"/"+MaxHalas;
			HalasNum.Commit();
		
			ScoreText.text = "Score: " + score.ToString();
		}
		
		BooksNum.Commit();
		
		
		ScoreText.Commit();
	}
	
	public void ChangeFaithBar(int amount){
		life = life+amount;
		
		// Only counts 0 to 3 change the icons; a value outside that range, such as a store total
		// above 3 or a negative count, leaves them as they were.
		if(life == 0){
			Life1.SetActive(false);
			Life2.SetActive(false);
			Life3.SetActive(false);
		}else if(life == 1){
			Life1.SetActive(true);
			Life2.SetActive(false);
			Life3.SetActive(false);
		}else if(life == 2){
			Life1.SetActive(true);
			Life2.SetActive(true);
			Life3.SetActive(false);
		}else if(life == 3){
			Life1.SetActive(true);
			Life2.SetActive(true);
			Life3.SetActive(true);
		}
	}
	
	void AddBooks(int amount){
		books = books+amount;
	}
	void AddHalas(int amount){
		halas = halas+amount;
	}
	public void AddScore(int amount){
		score = score+amount;
	}
	
	public void CollectBook(){
		AddBooks(1);
	}
	
	public void CollectHala(){
		AddHalas(1);
	}
	public void Collect(string ScoreNum, float ObjectX, float ObjectY, Quaternion ObjectRotation){
		// Unknown keys fall to default and add nothing.
		switch (ScoreNum){

			case "Score10":				
				AddScore(10);
				Instantiate(Score10, new Vector2(ObjectX, ObjectY), ObjectRotation);
			break;
			case "Score20":
				AddScore(20);
				Instantiate(Score20, new Vector2(ObjectX, ObjectY), ObjectRotation);							
			break;
			case "Score25":
				AddScore(25);
				Instantiate(Score25, new Vector2(ObjectX, ObjectY), ObjectRotation);							
			break;
			case "Score50":
				AddScore(50);
				Instantiate(Score50, new Vector2(ObjectX, ObjectY), ObjectRotation);							
			break;
			case "Score75":
				AddScore(75);
				Instantiate(Score75, new Vector2(ObjectX, ObjectY), ObjectRotation);							
			break;
			case "Score100":
				AddScore(100);
				Instantiate(Score100, new Vector2(ObjectX, ObjectY), ObjectRotation);							
			break;
			case "Score250":
				AddScore(250);
				Instantiate(Score250, new Vector2(ObjectX, ObjectY), ObjectRotation);							
			break;
			default:
			break;
		}						
	}

		
}
