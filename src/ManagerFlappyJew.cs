/*
 * Runs a level's pause, restart and quit controls and its two end screens, in either endless or
 * level mode. Start finds the GUI objects by name, caches their components and hides the menus,
 * while Update polls keys and touches each frame. Other scripts call StartMenuDead or
 * StartMenuEnd. These log an analytics event, advance an ad counter they share, save progress and
 * scores, then start coroutines that reveal the menu in timed steps. The end screen's star objects
 * are public so the mission checker can switch them on.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ManagerFlappyJew : MonoBehaviour
{
    #region Public fields declaration
    /// <summary>
    /// Chooses which menu objects Start looks up and whether a death saves an endless high score;
    /// it must be set before Start runs.
    /// </summary>
    public bool endless = false;
    #endregion

    public int scores = 0;
    #region Private fields declaration
    GUITexture PauseButton;
    GameObject PauseButtonObj;
    GUITexture RestartButton;
    GameObject RestartButtonObj;
    bool pauseGame = false;
    GameObject MenuDead;
    GameObject EndScore, EndNextLevel, EndBooksCount, EndHalasCount;
    tk2dTextMesh EndScoreNum, EndBooksCountNum, EndHalasCountNum;
    tk2dSpriteAnimator EndRabbi, EndRabbiDead;
    GameObject MenuEnd;
    public GameObject mission1;
    public GameObject mission2;
    public GameObject mission3;
    int CurrentLevel;
    tk2dTextMesh EndlessMenuScore;
    tk2dTextMesh EndlessMenuDistance;
    #endregion
    tk2dTextMesh EndlessMenuBooks;
    #region Get-Set
    public static ManagerFlappyJew Instance { get; private set; }
    #endregion
    #region Unity Methods
    void Awake()
    {
        Instance = this;
    }
    void Start()
    {
        // The cached scene index builds the unlock and top-score keys in StartMenuEnd.
        CurrentLevel = Application.loadedLevel;
        pauseGame = false;
        PauseButtonObj = GameObject.Find("PauseButton");
        PauseButton = PauseButtonObj.guiTexture;
        RestartButtonObj = GameObject.Find("RestartButton");
        RestartButton = RestartButtonObj.guiTexture;

        if (endless)
        {
            MenuDead = GameObject.Find("MenuEndless");
            EndlessMenuScore = GameObject.Find("MenuEndless/Score").GetComponent<tk2dTextMesh>();
            EndlessMenuDistance = GameObject.Find("MenuEndless/Distance").GetComponent<tk2dTextMesh>();
            EndlessMenuBooks = GameObject.Find("MenuEndless/Books").GetComponent<tk2dTextMesh>();
        }
        else
        {
            MenuDead = GameObject.Find("MenuDead");
        }
        EndRabbiDead = GameObject.Find("EndRabbiDead").GetComponent<tk2dSpriteAnimator>();
       
        // The menus are looked up before StopMenuEnd and StopMenuDead hide them, because
        // GameObject.Find only returns active objects. Hiding them first would leave these fields
        // null.
        if (!endless)
        {
            MenuEnd = GameObject.Find("MenuEnd");
            mission1 = GameObject.Find("MenuEnd/EndStar1");
            mission2 = GameObject.Find("MenuEnd/EndStar2");
            mission3 = GameObject.Find("MenuEnd/EndStar3");
            // Stars start hidden; CheckMission later turns on only those earned in this run.
            mission1.SetActive(false);
            mission2.SetActive(false);
            mission3.SetActive(false);
            EndScore = GameObject.Find("EndScore");
            EndScoreNum = EndScore.GetComponent<tk2dTextMesh>();
            EndBooksCount = GameObject.Find("EndBooksCount");
            EndBooksCountNum = EndBooksCount.GetComponent<tk2dTextMesh>();
            EndHalasCount = GameObject.Find("EndHalasCount");
            EndHalasCountNum = EndHalasCount.GetComponent<tk2dTextMesh>();
            EndNextLevel = GameObject.Find("EndNextLevel");
            EndRabbi = GameObject.Find("EndRabbi").GetComponent<tk2dSpriteAnimator>();
            StopMenuEnd();
        }
        StopMenuDead();
    }
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Time scale is reset before leaving because it survives a scene load, and a paused
            // game would otherwise stay frozen in the menu scene.
            Time.timeScale = 1;
            if (endless)
            {
                Application.LoadLevel("MainScreen");
            }
            else
            {
                Application.LoadLevel("LevelsMenu");
            }
            
        }
        if (Input.GetKeyDown("p"))
        {
            ChangePauseButtonIcon();
        }
        if (Input.touches.Length > 0)
        {
            for (int i = 0, length = Input.touchCount; i != length; i++)
            {
                // HitTest takes screen pixels, which is the space touch positions are given in, so
                // each touch that begins on the button toggles pause.
                if (PauseButton.guiTexture.HitTest(Input.GetTouch(i).position))
                {
                    if (Input.GetTouch(i).phase == TouchPhase.Began)
                    {
                        ChangePauseButtonIcon();
                    }
                }
            }
        }
        if (Input.GetKeyDown("r"))
        {
            RestartLevel();
        }
        if (Input.touches.Length > 0)
        {
            for (int i = 0, length = Input.touchCount; i != length; i++)
            {
                if (RestartButton.guiTexture.HitTest(Input.GetTouch(i).position))
                {
                    if (Input.GetTouch(i).phase == TouchPhase.Began)
                    {
                        RestartLevel();
                    }
                }
            }
        }
    }
    #endregion

    #region Private methods
    /// <summary>
    /// Paused shows the Play image and sets time scale to 0. This halts physics and scaled-time
    /// waits while Update keeps polling input, so the same button can still resume.
    /// </summary>
    void ChangePauseButtonIcon()
    {
        if (!pauseGame)
        {
            pauseGame = true;
            PauseButton.guiTexture.texture = Resources.Load("Images/Gui/Play") as Texture2D;
            Time.timeScale = 0;
        }
        else
        {
            pauseGame = false;
            PauseButton.guiTexture.texture = Resources.Load("Images/Gui/Pause") as Texture2D;
            Time.timeScale = 1;
        }

    }
    void RestartLevel()
    {
        // Reloading the current scene index resets all level state; the time scale outlives the
        // load, so a pause is undone first.
        Time.timeScale = 1;
        Application.LoadLevel(Application.loadedLevel);
    }
    public void StartMenuDead()
    {

        #region GA
        GA.API.Design.NewEvent("Dead", PlayerFlappyJew.Instance.transform.position);
        #endregion
        #region Chartboost

        // StartMenuEnd advances the same counter, so deaths and finishes count together. With
        // ChartBoostNumber set to 3, every third call shows an interstitial.
        ServerSettings.Instance.ChartBoostLoadLevelCount++;
        if (ServerSettings.Instance.ChartBoostLoadLevelCount % ServerSettings.Instance.ChartBoostNumber == 0)
        {
            InitChartBoost.Instance.ShowChartBoost();
        }
        #endregion

        if (endless)
        {
            // In endless mode the total is score plus distance, so 150 points and 420 metres give
            // 570. That total replaces the stored best only if it is strictly greater, and it is
            // sent under leaderboard id 0.
            Unibiller.CreditBalance("book", ScoreFlappyJew.Instance.books);
            if (ScoreFlappyJew.Instance.score+ScoreFlappyJew.Instance.distance > EndlessHighScore.Instance.EndlessScore)
            {
                EndlessHighScore.Instance.EndlessScore = ScoreFlappyJew.Instance.score+ScoreFlappyJew.Instance.distance;
                EndlessHighScore.Instance.SaveEndlessData();
            }
            if (LeaderBoardAPI.Instance)
            { 
                //Save score to LeaderBoard
                if (InitFacebook.Instance.userId != null && InitFacebook.Instance.userId != string.Empty)
                {
                    Debug.Log(ScoreFlappyJew.Instance.score.ToString());
                    LeaderBoardAPI.Instance.SaveScore("0", (ScoreFlappyJew.Instance.score + ScoreFlappyJew.Instance.distance).ToString());
                    FacebookSNS.Instance().PostScore(ScoreFlappyJew.Instance.score + ScoreFlappyJew.Instance.distance);
                }
            }
        }
        StartCoroutine(StartMenuDeadFromManager());
    }

    /// <summary>
    /// The text is filled at once, the buttons slide down after 2 s, the menu appears at 2.5 s, and
    /// the losing sound and animation start at 3.5 s. WaitForSeconds uses scaled time, so pausing
    /// in between stalls the sequence.
    /// </summary>
    IEnumerator StartMenuDeadFromManager()
    {
        GameSettings.Instance.StopLevelAudio();
        Sound.Instance.PlayAudioDeadLevel();
        if (endless)
        {
            EndlessMenuScore.text = (ScoreFlappyJew.Instance.score+ScoreFlappyJew.Instance.distance).ToString();
            EndlessMenuScore.Commit();
            EndlessMenuDistance.text = ScoreFlappyJew.Instance.distance.ToString() + " M";
            EndlessMenuDistance.Commit();
            EndlessMenuBooks.text = ScoreFlappyJew.Instance.books.ToString();
            EndlessMenuBooks.Commit();
        }
        yield return new WaitForSeconds(2f);
        GuiButtonsSlide.Instance.SlideDown();
        yield return new WaitForSeconds(0.5f);
        MenuDead.SetActive(true);
        yield return new WaitForSeconds(1f);
        Sound.Instance.PlayAudioOyVey();
        EndRabbiDead.Play("Losing");

    }
    void StopMenuDead()
    {
        MenuDead.SetActive(false);
    }
    void StopMenuEnd()
    {
        MenuEnd.SetActive(false);
        EndNextLevel.SetActive(false);
    }
    public void StartMenuEnd()
    {
        #region GA
        GA.API.Design.NewEvent("Finish");
        #endregion
        #region Chartboost
        ServerSettings.Instance.ChartBoostLoadLevelCount++;
        if (ServerSettings.Instance.ChartBoostLoadLevelCount % ServerSettings.Instance.ChartBoostNumber == 0)
        {
            InitChartBoost.Instance.ShowChartBoost();
        }
        #endregion
        GuiButtonsSlide.Instance.SlideDown();
        // Unlocks the following level with a two-digit key: finishing scene 3 writes Level04 and
        // scene 9 writes Level10, with 1 meaning unlocked.
        if (CurrentLevel >= 0 && CurrentLevel <= 8)
        {
            PlayerPrefs.SetInt("Level0" + (CurrentLevel + 1), 1);
        }
        else
        {
            PlayerPrefs.SetInt("Level" + (CurrentLevel + 1), 1);
        }
        
        Unibiller.CreditBalance("book", ScoreFlappyJew.Instance.books);
        // Matching or beating topScore flags this level under its own index, not the next one's.
        if (ScoreFlappyJew.Instance.score >= ScoreFlappyJew.Instance.topScore)
        {
            PlayerPrefs.SetInt("TopScoreLevel" + CurrentLevel, 1);
        }
        if (LeaderBoardAPI.Instance)
        {
            //Save score to LeaderBoard
            if (InitFacebook.Instance.userId != null && InitFacebook.Instance.userId != string.Empty && !endless)
            {
                // Normal levels use the scene index as the leaderboard id.
                LeaderBoardAPI.Instance.SaveScore(Application.loadedLevel.ToString(), ScoreFlappyJew.Instance.score.ToString());
            }
        }
        StartCoroutine(ShowMenuEndEnumerator());
    }

    /// <summary>
    /// After 5 s, the next-level button appears only while levelCount minus 8 exceeds the current
    /// index; with 20 scenes that means indices 0 to 11. CheckMission switches on the earned stars
    /// before MenuEnd is activated, and the thumbs-up follows one second later.
    /// </summary>
    IEnumerator ShowMenuEndEnumerator()
    {
        yield return new WaitForSeconds(5f);
        if (Application.levelCount - 8 > Application.loadedLevel)
        {
            EndNextLevel.SetActive(true);
        }
        EndScoreNum.text = "Score: " + ScoreFlappyJew.Instance.score;
        EndBooksCountNum.text = ScoreFlappyJew.Instance.books.ToString() + "/" + ScoreFlappyJew.Instance.MaxBooks;
        EndHalasCountNum.text = ScoreFlappyJew.Instance.halas.ToString() + "/" + ScoreFlappyJew.Instance.MaxHalas;
        EndScoreNum.Commit();
        EndBooksCountNum.Commit();
        EndHalasCountNum.Commit();
        MissionLoaderFlappyJew.Instance.CheckMission();
        Sound.Instance.PlayAudioEndLevel();
        MenuEnd.SetActive(true);
        StartCoroutine(MazalTovEnumerator());
    }
    IEnumerator MazalTovEnumerator()
    {
        yield return new WaitForSeconds(1f);
        Sound.Instance.PlayAudioMazalTov();
        EndRabbi.Play("ThumbUp");
    }
    #endregion
}
