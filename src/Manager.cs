/*
 * Runs the end of a runner level. Start finds the death menu (MenuEndless in endless mode) and,
 * outside endless mode, MenuEnd and its three stars, then hides them. StartMenuDead counts the
 * death for ad pacing; in endless mode it also banks books and updates the high score and
 * leaderboard. It then plays the timed death sequence.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Runner level controller: the death menu (MenuEndless in endless mode) and the MenuEnd mission stars.
/// </summary>
public class Manager : MonoBehaviour {

	public static Manager Instance { get; private set; }

	public bool endless = false;
	public GameObject mission1;
	public GameObject mission2;
	public GameObject mission3;

	GameObject MenuDead;
	GameObject MenuEnd;
	tk2dSpriteAnimator EndRabbiDead;
	tk2dTextMesh EndlessMenuScore;
	tk2dTextMesh EndlessMenuDistance;
	tk2dTextMesh EndlessMenuBooks;

	void Awake () {
		Instance = this;
	}

	void Start () {
		if (endless) {
			MenuDead = GameObject.Find("MenuEndless");
			EndlessMenuScore = GameObject.Find("MenuEndless/Score").GetComponent<tk2dTextMesh>();
			EndlessMenuDistance = GameObject.Find("MenuEndless/Distance").GetComponent<tk2dTextMesh>();
			EndlessMenuBooks = GameObject.Find("MenuEndless/Books").GetComponent<tk2dTextMesh>();
		} else {
			MenuDead = GameObject.Find("MenuDead");
		}
		EndRabbiDead = GameObject.Find("EndRabbiDead").GetComponent<tk2dSpriteAnimator>();

		// Found first, then hidden: GameObject.Find sees active objects only.
		if (!endless) {
			MenuEnd = GameObject.Find("MenuEnd");
			mission1 = GameObject.Find("MenuEnd/EndStar1");
			mission2 = GameObject.Find("MenuEnd/EndStar2");
			mission3 = GameObject.Find("MenuEnd/EndStar3");
			mission1.SetActive(false);
			mission2.SetActive(false);
			mission3.SetActive(false);
			MenuEnd.SetActive(false);
		}
		MenuDead.SetActive(false);
	}

	public void StartMenuDead () {
		GA.API.Design.NewEvent("Dead", Player.Instance.transform.position);

		ServerSettings.Instance.ChartBoostLoadLevelCount++;
		// With ChartBoostNumber 3, the third, sixth and ninth counted results each show an
		// interstitial.
		if (ServerSettings.Instance.ChartBoostLoadLevelCount % ServerSettings.Instance.ChartBoostNumber == 0) {
			InitChartBoost.Instance.ShowChartBoost();
		}

		if (endless) {
			// The endless total is score plus distance: 150 score and 420 distance save and post
			// 570.
			int total = Score.Instance.score + Score.Instance.distance;
			Unibiller.CreditBalance("book", Score.Instance.books);
			// Only a strictly higher total replaces the saved best, so a tie writes nothing.
			if (total > EndlessHighScore.Instance.EndlessScore) {
				EndlessHighScore.Instance.EndlessScore = total;
				EndlessHighScore.Instance.SaveEndlessData();
			}
			// The leaderboard and Facebook posts happen only when a user id is set, and go under
			// level "0".
			if (LeaderBoardAPI.Instance && !string.IsNullOrEmpty(InitFacebook.Instance.userId)) {
				LeaderBoardAPI.Instance.SaveScore("0", total.ToString());
				FacebookSNS.Instance().PostScore(total);
			}
		}
		StartCoroutine(StartMenuDeadEnumerator());
	}

	IEnumerator StartMenuDeadEnumerator () {
		GameSettings.Instance.StopLevelAudio();
		Sound.Instance.PlayAudioDeadLevel();
		if (endless) {
			EndlessMenuScore.text = (Score.Instance.score + Score.Instance.distance).ToString();
			EndlessMenuScore.Commit();
			EndlessMenuDistance.text = Score.Instance.distance.ToString() + " M";
			EndlessMenuDistance.Commit();
			EndlessMenuBooks.text = Score.Instance.books.ToString();
			EndlessMenuBooks.Commit();
		}
		// The waits stage the sequence: 2 s after death the buttons slide down, 0.5 s later the
		// menu shows, and 1 s after that the Losing clip and its sound play.
		yield return new WaitForSeconds(2f);
		GuiButtonsSlide.Instance.SlideDown();
		yield return new WaitForSeconds(0.5f);
		MenuDead.SetActive(true);
		yield return new WaitForSeconds(1f);
		Sound.Instance.PlayAudioOyVey();
		EndRabbiDead.Play("Losing");
	}
}
