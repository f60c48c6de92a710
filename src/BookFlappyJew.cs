using UnityEngine;

/// <summary>
/// Flappy collectible on the pipe's gap: the player's touch counts it with the book sound.
/// </summary>
public class BookFlappyJew : MonoBehaviour
{
    #region Unity Methods
    void OnTriggerEnter(Collider other)
    {
        if (other.name == "Player")
        {
            ScoreFlappyJew.Instance.CollectBook();
            if (Sound.Instance)
            {
                Sound.Instance.PlayAudioBook();
            }
            Destroy(gameObject);
        }
    }
    #endregion
}
