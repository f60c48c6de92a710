/*
 * Erases every saved PlayerPrefs key, then reloads the current scene.
 */
using UnityEngine;

public class DeleteAllData : MonoBehaviour 
{
    public void DeleteData()
    {
		PlayerPrefs.DeleteAll();
		Application.LoadLevel(Application.loadedLevel);
    }
}
