/*
 * Hands its configured audio index to GameSettings once at scene start.
 */
using UnityEngine;

public class StartLevelAudio : MonoBehaviour {
    public int myAudio = 1;
 
    void Start () {
        if (GameSettings.Instance) {
            GameSettings.Instance.StartLevelAudio(myAudio);
        }
    }
}
