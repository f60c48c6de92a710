using UnityEngine;

/// <summary>
/// Reads from FacebookSNS whether a user is signed in and their id (empty when signed out).
/// </summary>
public class InitFacebook : MonoBehaviour {

	public static InitFacebook Instance { get; private set; }

	public bool userLoggedIn;
	public string userId = "";
	public bool userLoggedInArived;

	void Awake () {
		Instance = this;
	}

	void Start () {
		userLoggedIn = FacebookSNS.Instance().IsLoggedIn();
		userId = FacebookSNS.Instance().UserId;
		userLoggedInArived = true;
	}
}
