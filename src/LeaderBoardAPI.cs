/*
 * Sends a score for the signed-in user's id and a level to the leaderboard server as query
 * parameters, then logs the reply or the error.
 */
using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// Sends the signed-in user's scores to the leaderboard server at url.
/// </summary>
public class LeaderBoardAPI : MonoBehaviour {

	public static LeaderBoardAPI Instance { get; private set; }

	public string url = "http://localhost:8080/leaderboard";

	void Awake () {
		Instance = this;
	}

	public void SaveScore (string level, string score) {
		// Each value is escaped, so spaces or ampersands do not split the query.
		WWW www = new WWW(url + "?user=" + Uri.EscapeDataString(InitFacebook.Instance.userId) + "&level=" + Uri.EscapeDataString(level) + "&score=" + Uri.EscapeDataString(score));
		StartCoroutine(SaveScoreEnumerator(www));
	}

	IEnumerator SaveScoreEnumerator (WWW www) {
		yield return www;
		if (!string.IsNullOrEmpty(www.error)) {
			Debug.Log(www.error);
		} else {
			Debug.Log(www.text);
		}
	}
}
