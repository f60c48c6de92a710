/*
 * Builds the level-select screen from saved progress, once at start. For each entry in Levels it
 * reads the unlock state, star flags and top-score flag from PlayerPrefs. It then shows a locked
 * or regular sprite, moves the OpenLevel marker onto the first locked level, shows earned stars
 * and adds a TopScore badge where one is flagged. The level number in the "Level" keys and star
 * paths is zero-padded to two digits below ten. The "Mission" and "TopScoreLevel" keys use the
 * plain number.
 */
using UnityEngine;
using SimpleJSON;

public class LoadSaveManager : MonoBehaviour
{
    public Transform[] Levels = new Transform [30];

    JSONNode missions;

    private int[] LevelsState = new int[30];

    private bool[] stars = new bool[3];

    private GameObject star1;
    private GameObject star2;
    private GameObject star3;
    private GameObject openLevel;
    private GameObject topScore;
    private bool openLevelOnce;

    private void Start()
    {
        openLevel = GameObject.Find("OpenLevel");
        topScore = (GameObject)Resources.Load("Prefabs/Gulag/Gui/TopScore");

        // Level 1 is saved as unlocked before the loop reads it, and the lock check also skips
        // index 0, so the first level never shows as locked.
        PlayerPrefs.SetInt("Level01", 1);

        for (int i = 0; i < Levels.Length; i++)
        {

            // Keys are 1-based: i = 0 reads "Level01", i = 8 reads "Level09", i = 9 reads
            // "Level10".
            if (i >= 0 &&  i <= 8)
                LevelsState[i] = PlayerPrefs.GetInt("Level0" + (i + 1));
            else
                LevelsState[i] = PlayerPrefs.GetInt("Level" + (i + 1)); 

            if (i < LevelsState.Length)
                if (LevelsState[i] == 0 && i != 0)
                {
                    Levels[i].Find("LevelOff").GetComponent<tk2dSprite>().SetSprite("LevelLocked");

                    // Only the lowest-indexed locked level receives the OpenLevel marker. Later
                    // locked levels just get the locked sprite.
                    if (!openLevelOnce)
                    {
                        Vector3 openLevelPos = new Vector3(2.0f, 26, -0.11f);
                        openLevel.transform.parent = Levels[i].transform;
                        openLevel.transform.localPosition = openLevelPos;
                        openLevelOnce = true;
                    }

                }
                else
                    Levels[i].Find("LevelOff").GetComponent<tk2dSprite>().SetSprite("LevelRegular");

            if (i >= 0 && i <= 8)
            {
                // Star objects are looked up by path under the level object's name, using the same
                // padding as the state keys.
                star1 = GameObject.Find("Level0" + (i + 1) + "/Star1");
                star2 = GameObject.Find("Level0" + (i + 1) + "/Star2");
                star3 = GameObject.Find("Level0" + (i + 1) + "/Star3");
            }
            else
            {
                star1 = GameObject.Find("Level" + (i + 1) + "/Star1");
                star2 = GameObject.Find("Level" + (i + 1) + "/Star2");
                star3 = GameObject.Find("Level" + (i + 1) + "/Star3");              
            }

            // Every star is hidden first, so only flags saved as true become visible.
            star1.SetActive(false);
            star2.SetActive(false);
            star3.SetActive(false);


            // Mission keys are not padded: i = 0 reads "Mission1", the key that
            // MissionLoader.CheckMission writes.
            if (PlayerPrefs.GetString("Mission" + (i + 1)) != string.Empty)
            {
                missions = JSON.Parse(PlayerPrefs.GetString("Mission" + (i + 1)));

                stars[0] = missions["Star1"].AsBool;
                stars[1] = missions["Star2"].AsBool;
                stars[2] = missions["Star3"].AsBool;

                if (stars[0])
                    star1.SetActive(true);

                if (stars[1])
                    star2.SetActive(true);

                if (stars[2])
                    star3.SetActive(true);

            }
            else
            {
                star1.SetActive(false);
                star1.SetActive(false);
                star1.SetActive(false);
            }



            // The badge is parented to the level, then its local position is set, so the offset is
            // measured from the level.
            if (PlayerPrefs.GetInt("TopScoreLevel" + (i + 1)) == 1)
            {
                Vector3 topScorePos = new Vector3(-44f, 60f, -0.11f);
                GameObject go = Instantiate(topScore, topScorePos, transform.rotation) as GameObject;
                go.transform.parent = Levels[i].transform;
                go.transform.localPosition = topScorePos;
            }

        }

    }

}
