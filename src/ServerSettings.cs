using UnityEngine;

/// <summary>
/// Ad pacing: the level results counted so far and how many results go between interstitials.
/// </summary>
public class ServerSettings : MonoBehaviour {

	public static ServerSettings Instance { get; private set; }

	public int ChartBoostLoadLevelCount;
	public int ChartBoostNumber = 3;

	void Awake () {
		Instance = this;
	}
}
