/*
 * Lets other scripts request a Chartboost interstitial at the "Default" location through Instance.
 */
using UnityEngine;

/// <summary>
/// Shows Chartboost interstitials.
/// </summary>
public class InitChartBoost : MonoBehaviour {

	public static InitChartBoost Instance { get; private set; }

	void Awake () {
		Instance = this;
	}

	public void ShowChartBoost () {
		Chartboost.ShowInterstitial("Default");
	}
}
