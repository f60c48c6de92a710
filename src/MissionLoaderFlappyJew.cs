/*
 * Awards and saves a level's three mission stars in PlayerPrefs, under Mission plus the scene
 * index, as a small JSON object. Start caches the index and clears the flags. CheckMission is
 * called from the end screen and merges the saved flags with this run's results before writing
 * them back.
 */
using System;
using UnityEngine;
using SimpleJSON;

public class MissionLoaderFlappyJew : MonoBehaviour
{
    #region Private fields declaration
    JSONNode missions;
    string missionsText;
    int level;
    bool[] stars = new bool[3];
    #endregion
    #region Get-Set
    public static MissionLoaderFlappyJew Instance { get; private set; }
    #endregion
    #region Unity Methods
    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        level = Application.loadedLevel;
        stars[0] = false;
        stars[1] = false;
        stars[2] = false;
    }
    #endregion

    #region Public methods
    public void CheckMission()
    {
        missions = null;
        // Saved stars are loaded first and below are only ever set to true, so an earned star
        // stays saved even after a worse run. Only stars met in this run switch on their menu
        // objects.
        if (PlayerPrefs.GetString("Mission" + level) != String.Empty)
        {
            missions = JSON.Parse(PlayerPrefs.GetString("Mission" + level));
            stars[0] = missions["Star1"].AsBool;
            stars[1] = missions["Star2"].AsBool;
            stars[2] = missions["Star3"].AsBool;
        }
        if (ScoreFlappyJew.Instance.books >= ScoreFlappyJew.Instance.MaxBooksNum)
        {
            stars[0] = true;
            ManagerFlappyJew.Instance.mission1.SetActive(true);
        }
        if (ScoreFlappyJew.Instance.halas >= ScoreFlappyJew.Instance.MaxHalasNum)
        {
            stars[1] = true;
            ManagerFlappyJew.Instance.mission2.SetActive(true);
        }
        // The third star needs at least one life left at the finish.
        if (ScoreFlappyJew.Instance.life >= 1)
        {
            stars[2] = true;
            ManagerFlappyJew.Instance.mission3.SetActive(true);
        }
        //Save Missions
        missionsText = "{\"Star1\": \"" + stars[0] + "\", \"Star2\": \"" + stars[1] + "\", \"Star3\": \"" + stars[2] + "\"}";
        // Booleans are written as quoted strings such as "True", which AsBool reads back on the
        // next check.
        PlayerPrefs.SetString("Mission" + level, missionsText);
    }
    #endregion
}
