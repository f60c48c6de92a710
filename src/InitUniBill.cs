using UnityEngine;

/// <summary>
/// Starts the Unibill billing plug-in; unibillSuccess tells whether it came up.
/// </summary>
public class InitUniBill : MonoBehaviour {

	public static InitUniBill Instance { get; private set; }

	public bool unibillSuccess;

	void Awake () {
		Instance = this;
	}

	void Start () {
		Unibiller.onBillerReady += success => unibillSuccess = success;
		Unibiller.Initialise();
	}
}
