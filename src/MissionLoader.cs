/*
 * Records which of the three stars the current level has earned. Awake exposes the instance.
 * CheckMission merges the stars already saved with the current Score results, lights the matching
 * Manager mission objects and saves the result as JSON.
 */
using UnityEngine;
using SimpleJSON;

public class MissionLoader : MonoBehaviour
{

	private JSONNode missions;

	private string missionsText;

    private int level;

	private bool[] stars = new bool[3];

	 public static MissionLoader Instance { get; private set;}
	
	void Awake()
	{
	
			Instance = this;
	
	}

	void Start()
	{

        // The build index of the loaded scene becomes the number in the "Mission" key.
        level = Application.loadedLevel;

        stars[0] = false;
		stars[1] = false;
		stars[2] = false;
	}

	public void CheckMission()
	{

			missions = null;
			
			// Saved stars are loaded first, and the checks below only ever set stars to true, so a
			// star once earned stays earned.
			if(PlayerPrefs.GetString("Mission" + level) != string.Empty)
			{
                missions = JSON.Parse(PlayerPrefs.GetString("Mission" + level));

				stars[0] = missions["Star1"].AsBool;
				stars[1] = missions["Star2"].AsBool;
				stars[2] = missions["Star3"].AsBool;

			}

		if(Score.Instance.books >= Score.Instance.MaxBooksNum)
		{
			stars[0] = true;
			Manager.Instance.mission1.SetActive(true);
		}
		
		if(Score.Instance.halas >= Score.Instance.MaxHalasNum)
		{
			stars[1] = true;
			Manager.Instance.mission2.SetActive(true);
		}

		if(Score.Instance.life >= 1)
		{
			stars[2] = true;
			Manager.Instance.mission3.SetActive(true);
		}
		
			// bool.ToString writes "True" or "False", stored as quoted strings.
			missionsText =	"{\"Star1\": \""+ stars[0].ToString() +"\", \"Star2\": \""+ stars[1].ToString() +"\", \"Star3\": \""+ stars[2].ToString() +"\"}";	

            PlayerPrefs.SetString("Mission" + level, missionsText);

	}


}
