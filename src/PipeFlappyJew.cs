/*
 * Kills a living player on contact and takes one point off the faith bar; the playerAlive check
 * keeps later overlaps from repeating this.
 */
using UnityEngine;

public class PipeFlappyJew : MonoBehaviour
{
    #region Unity Methods
    void OnTriggerEnter(Collider other)
    {
        if (other.name == "Player" && PlayerControllerFlappyJew.Instance.playerAlive)
        {
            PlayerControllerFlappyJew.Instance.PlayerDead();
            ScoreFlappyJew.Instance.ChangeFaithBar(-1);
        }
    }
    #endregion
}
