/*
 * Handles contact with a collectible. A player touch counts it and shows a Score20 popup 100 units
 * up and right of it. A touch from an angel clone counts it and adds 20 points directly. Both
 * paths spawn HalaExplode at the object's x and y, play the collect sound if a Sound instance
 * exists, and destroy the object.
 */
using UnityEngine;

public class HalaFlappyJew : MonoBehaviour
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
        // Matching is by object name, so a renamed player or angel prefab stops collection. The
        // angel's name includes the (Clone) suffix that Instantiate adds.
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
        // Aims 310 units right of and 240 units above the player. SmoothDamp eases toward that
        // point over about 0.4 seconds and keeps its speed in velocity between calls, so it only
        // converges when called every frame.
        Vector3 target = new Vector3(PlayerFlappyJew.Instance.transform.position.x + 310, PlayerFlappyJew.Instance.transform.position.y + 240, 0);
        transform.position = Vector3.SmoothDamp(transform.position, target, ref velocity, smoothTime); 
    }
    void destroyHala()
    {
        ScoreFlappyJew.Instance.CollectHala();
        ScoreFlappyJew.Instance.Collect("Score20", transform.position.x + 100, transform.position.y + 100, transform.rotation);
        Instantiate(HalaExplode, new Vector2(transform.position.x, transform.position.y), transform.rotation);
        if (Sound.Instance)
        {
            Sound.Instance.PlayAudioHala();
        }
        Destroy(gameObject);
    }
    void destroyHalaAngel()
    {
            ScoreFlappyJew.Instance.CollectHala();
            ScoreFlappyJew.Instance.AddScore(20);
        Instantiate(HalaExplode, new Vector2(transform.position.x, transform.position.y), transform.rotation);
        if (Sound.Instance)
        {
            Sound.Instance.PlayAudioHala();
        }
            Destroy(gameObject);
    }
    #endregion
}
