/*
 * Steps through four story images found under Story, hiding one per NextImage call; past the last
 * it loads the scene whose index PlayerPrefs holds under StoryScreenReturn.
 */
using UnityEngine;

public class Story : MonoBehaviour {

    int count;
    GameObject[] Images = new GameObject[4];

    void Start () {
        count = 0;
        for (int i = 0; i < Images.Length; i++)
        {
            Images[i] = GameObject.Find("Story/Story" + i);
        }
    }

    void NextImage()
    {
        if(count < Images.Length-1)
        {
            Images[count].SetActive(false);
            count++;
        }
        else
        {
            int storyScreenReturn = PlayerPrefs.GetInt("StoryScreenReturn");
            Application.LoadLevel(storyScreenReturn);
        }
    }
}
