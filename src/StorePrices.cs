using UnityEngine;

/// <summary>
/// Store prices and item distances, set in the inspector; the arrays have one entry per upgrade level 0..5.
/// </summary>
public class StorePrices : MonoBehaviour {

	public static StorePrices Instance { get; private set; }

	public int priceBuyEndlessMode = 5000;
	public string books2000 = "books2000";
	public float distanceRegularMagnet = 9000;
	public float[] distanceEndlessMagnet = { 4000, 5000, 6000, 7000, 8000, 9000 };
	public float distanceRegularHandOfGod = 9000;
	public float[] distanceEndlessHandOfGod = { 4000, 5000, 6000, 7000, 8000, 9000 };

	void Awake () {
		Instance = this;
	}
}
