using UnityEngine;

/// <summary>
/// Runner collectible: the player's or the angel's touch counts it with the book sound.
/// </summary>
public class Book : MonoBehaviour
{
    #region Private fields declaration
    float smoothTime = 0.4f;
    Vector3 velocity = Vector3.zero;
    #endregion
    #region Unity Methods
    void OnTriggerEnter(Collider other)
    {
        if (other.name == "Player" || other.name == "AngelOfBooks(Clone)")
        {
            Score.Instance.CollectBook();
            if (Sound.Instance)
            {
                Sound.Instance.PlayAudioBook();
            }
            Destroy(gameObject);
        }
    }
    #endregion
    #region Private methods
    void GoToAngel()
    {
        // The angel keeps 300 right of and 120 above the player (AngelOfBooks).
        Vector3 target = new Vector3(Player.Instance.transform.position.x + 300, Player.Instance.transform.position.y + 120, 0);
        transform.position = Vector3.SmoothDamp(transform.position, target, ref velocity, smoothTime);
    }
    #endregion
}
