/*
 * Keeps the run's books, halas, score and life. It shows them in tk2d text meshes and three life
 * icons. Other scripts reach it through Instance, set in Awake, and call Collect, CollectBook,
 * CollectHala and ChangeFaithBar. The labels are rewritten and committed every FixedUpdate. Start
 * needs scene objects BooksNum, tk2dCameraGui/Score, HalasNum and Life1 to Life3, and it loads the
 * popup prefabs that Collect uses.
 */
using UnityEngine;
using System.Collections.Generic;

public class ScoreFlappyJew : MonoBehaviour {

	
	public GUIStyle style;
	
	public int topScore;
	
	public int MaxHalasNum;
	public string MaxHalas;
	
	/// <summary>
	/// RandomPipesFlappyJew sets this to twice the pipe count.
	/// </summary>
	public int MaxBooksNum;	
	public string MaxBooks;	
	
	GameObject Books;
	tk2dTextMesh BooksNum;	
	
	GameObject Halas;
	tk2dTextMesh HalasNum;		
	
	GameObject MyScore;
	tk2dTextMesh ScoreText;	
	
	GameObject Life1, Life2, Life3;
	
	/// <summary>
	/// Shown as 0 to 3 icons. Start resets it to 1.
	/// </summary>
	public int life = 1;		
	
	public int books, halas, score, distance;
	
	GameObject Score10, Score20, Score25, Score50, Score75, Score100, Score250;	
	
	
	private static Dictionary<string, int> db;
		

	// Awake is called before Start by Unity
	void Awake () 
	{
		Instance = this;		
	}

	void Start () 
	{		
		Books = GameObject.Find("BooksNum");
		BooksNum = Books.GetComponent<tk2dTextMesh>();
		
		MyScore = GameObject.Find("tk2dCameraGui/Score");
		ScoreText = MyScore.GetComponent<tk2dTextMesh>();
		
		MaxHalasNum = 3;
		MaxHalas = "3";			
		
		Halas = GameObject.Find("HalasNum");
		HalasNum = Halas.GetComponent<tk2dTextMesh>();
		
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
		
		life = 1;
		
		// A change of 0 only redraws the icons for life = 1, so just Life1 shows.
		ChangeFaithBar(0);
	}
	
	
	void FixedUpdate()
	{		
		// Shown as count/max; for example 4 books out of 18 displays 4/18.
		BooksNum.text = ""+books+"/"+MaxBooks+"";		
		HalasNum.text = ""+halas+"/"+MaxHalas+"";	
		HalasNum.Commit();
		ScoreText.text = "Score: "+score+"";		
		BooksNum.Commit();
		ScoreText.Commit();
	}
	
	
	/// <summary>
	/// Adds amount to life, then shows that many icons. Values outside 0 to 3 change no icon but
	/// are still stored. For example 3 + 1 = 4 leaves three icons, and a later -1 brings life back
	/// to 3.
	/// </summary>
	public void ChangeFaithBar(int amount)
	{
		life = life + amount;
		
		if(life == 0)
		{
			Life1.SetActive(false);
			Life2.SetActive(false);
			Life3.SetActive(false);
		}
		else if(life == 1)
		{
			Life1.SetActive(true);
			Life2.SetActive(false);
			Life3.SetActive(false);
		}
		else if(life == 2)
		{
			Life1.SetActive(true);
			Life2.SetActive(true);
			Life3.SetActive(false);			
		}
		else if(life == 3)
		{
			Life1.SetActive(true);
			Life2.SetActive(true);
			Life3.SetActive(true);
		}
		
	}
	
	
	
	void AddBooks (int amount) { books = books + amount; }
	void AddHalas (int amount) { halas = halas + amount; }	
    public void AddScore (int amount) { score = score + amount; }


    public void CollectBook () { AddBooks(1); }
    public void CollectHala () { AddHalas(1); }
	
	/// <summary>
	/// Adds the points named by the key and spawns the matching popup at (ObjectX, ObjectY). For
	/// example "Score25" adds 25. Keys not listed do nothing.
	/// </summary>
	public void Collect(string ScoreNum, float ObjectX, float ObjectY, Quaternion ObjectRotation)
    {
        switch (ScoreNum)
        {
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
        }
    }
	
	
	public static ScoreFlappyJew Instance { get; private set; }
}
