/*
 * Drives a leaderboard menu with three tabs: Global, Friends and H24. Each press handler shows one
 * board and hides the other two. It highlights the pressed tab by enabling its background and
 * setting its text to the on color, while the other two get the off color. Start must run before
 * any press so all nine lookups are filled.
 */
using UnityEngine;

public class LeaderBoardMenu : MonoBehaviour
{
	private tk2dTextMesh GlobalBtnText, FriendsBtnText, H24BtnText;
	private GameObject GlobalBtnBg, FriendsBtnBg, H24BtnBg;
	private GameObject LeaderBoardGlobal, LeaderBoardFriends, LeaderBoardH24;
	/// <summary>
	/// These are the text colors for unselected and selected tabs; Color32 components 0–255 convert
	/// to Color's 0–1 range.
	/// </summary>
	private Color BtnOffColor = new Color32 (146, 154, 143, 255);
	private Color BtnOnColor = new Color32 (224, 220, 219, 255);
	
	// Use this for initialization
	void Start ()
	{
		// Find reads slash-separated hierarchy paths, so renaming or moving these scene objects
		// makes the lookups fail.
		GlobalBtnText = GameObject.Find ("Menu/GlobalText").GetComponent<tk2dTextMesh> ();
		FriendsBtnText = GameObject.Find ("Menu/FriendsText").GetComponent<tk2dTextMesh> ();
		H24BtnText = GameObject.Find ("Menu/H24Text").GetComponent<tk2dTextMesh> ();
		GlobalBtnBg = GameObject.Find ("Menu/GlobalBg");
		FriendsBtnBg = GameObject.Find ("Menu/FriendsBg");
		H24BtnBg = GameObject.Find ("Menu/H24Bg");
		LeaderBoardGlobal = GameObject.Find ("LeaderBoard/Global");
		LeaderBoardFriends = GameObject.Find ("LeaderBoard/Friends");
		LeaderBoardH24 = GameObject.Find ("LeaderBoard/H24");
		// Only the Friends and H24 highlights are hidden, so Global starts looking selected; the
		// boards and text colors keep their scene state.
		FriendsBtnBg.SetActive (false);
		H24BtnBg.SetActive (false);
	}
	
	public void BtnGlobalPress ()
	{
		LeaderBoardFriends.SetActive (false);
		LeaderBoardH24.SetActive (false);
		LeaderBoardGlobal.SetActive (true);
		GlobalBtnBg.SetActive (true);
		GlobalBtnText.color = BtnOnColor;
		FriendsBtnBg.SetActive (false);
		FriendsBtnText.color = BtnOffColor;
		H24BtnBg.SetActive (false);
		H24BtnText.color = BtnOffColor;
	}
	
	public void BtnFriendsPress ()
	{
		LeaderBoardGlobal.SetActive (false);
		LeaderBoardH24.SetActive (false);
		LeaderBoardFriends.SetActive (true);
		GlobalBtnBg.SetActive (false);
		GlobalBtnText.color = BtnOffColor;
		FriendsBtnBg.SetActive (true);
		FriendsBtnText.color = BtnOnColor;
		H24BtnBg.SetActive (false);
		H24BtnText.color = BtnOffColor;
	}
	
	public void BtnH24Press ()
	{
		LeaderBoardGlobal.SetActive (false);
		LeaderBoardFriends.SetActive (false);
		LeaderBoardH24.SetActive (true);
		GlobalBtnBg.SetActive (false);
		GlobalBtnText.color = BtnOffColor;
		FriendsBtnBg.SetActive (false);
		FriendsBtnText.color = BtnOffColor;
		H24BtnBg.SetActive (true);
		H24BtnText.color = BtnOnColor;
	}
}
