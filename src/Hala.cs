using UnityEngine;

/// <summary>
/// Runner collectible, twin of HalaFlappyJew for Score and Player. Touching the player scores it with a
/// floating "Score20" popup; touching the angel scores 20 directly with no popup.
/// </summary>
public class Hala : MonoBehaviour
{
    #region Public fields declaration
    public Transform HalaExplode;
    #endregion
    #region Private fields declaration
    float smoothTime = 0.4f;
    Vector3 velocity = Vector3.zero;
    #endregion
    #region Unity Methods
    void OnTriggerEnter(Collider other)
    {
        if (other.name == "Player")
        {
            destroyHala();
        }
        else if (other.name == "AngelOfBooks(Clone)")
        {
            destroyHalaAngel();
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
    void destroyHala()
    {
        Score.Instance.CollectHala();
        Score.Instance.Collect("Score20", transform.position.x + 100, transform.position.y + 100, transform.rotation);
        explode();
    }
    void destroyHalaAngel()
    {
        Score.Instance.CollectHala();
        Score.Instance.AddScore(20);
        explode();
    }
    void explode()
    {
        Instantiate(HalaExplode, new Vector2(transform.position.x, transform.position.y), transform.rotation);
        if (Sound.Instance)
        {
            Sound.Instance.PlayAudioHala();
        }
        Destroy(gameObject);
    }
    #endregion
}
