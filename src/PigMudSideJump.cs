/*
 * A trigger child of a mud pig bounces the player and plays the pig's animation and sound.
 */
using UnityEngine;

public class PigMudSideJump : MonoBehaviour {

    private Transform MyPigMud;

    private tk2dSpriteAnimator PigMudAnim;

    void Start()
    {
        MyPigMud = transform.parent;

        PigMudAnim = MyPigMud.GetComponent<tk2dSpriteAnimator>();
        
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.name == "Player")
        {
            // The player must be no more than 30 units below the trigger. At a trigger y of 120, a
            // player at 100 gives -20 and bounces, while one at 80 gives -40 and does not.
            if (other.transform.position.y - transform.position.y > -30 && !PlayerController.Instance.shouldShake)
            {
                PigMudAnim.Play();
                PlayerController.Instance.PlayerBounce();

                if (Sound.Instance)
                {
                    Sound.Instance.PlayAudioPig();
                }

            }


        }
    }
}
