using UnityEngine;

/// <summary>
/// The best endless score, kept in PlayerPrefs under "EndlessScore".
/// </summary>
public class EndlessHighScore : MonoBehaviour {

	public static EndlessHighScore Instance { get; private set; }

	public int EndlessScore;

	void Awake () {
		Instance = this;
		EndlessScore = PlayerPrefs.GetInt("EndlessScore");
	}

	public void SaveEndlessData () {
		PlayerPrefs.SetInt("EndlessScore", EndlessScore);
	}
}
