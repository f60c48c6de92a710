/*
 * Drives a hand that chases the player, carries them a set distance to the right and then releases
 * them. While it is not hanging, the hand smooth-damps toward a point ahead of the player and
 * keeps calling Play on its animation. An animation event pauses the clip, records the start x,
 * starts the carry on PlayerController and switches to hanging. While hanging, the hand publishes
 * a hold point each frame and moves right until it has covered HandOfGodDistance. It then lets go
 * only over ground, flies off and destroys itself.
 */
using UnityEngine;
using System.Collections;

public class HandOfGod : MonoBehaviour {

    private GameObject HandOfGodObj;

    private tk2dSpriteAnimator hand;

    private bool pickup;
    public bool drop;
    private bool hang;
    private bool finish;

    private float startDis;


    /// <summary>
    /// SmoothDamp carries velocity between frames through ref, so it must live in a field.
    /// </summary>
    private Vector3 velocity = Vector3.zero;
    private float smoothTime = 0.3F;

    /// <summary>
    /// Start always overwrites this default with a store value.
    /// </summary>
    public float HandOfGodDistance = 9000;

    /// <summary>
    /// Stays false after a drop attempt over a gap, which keeps the carry going past
    /// HandOfGodDistance until ground appears.
    /// </summary>
    private bool aboveGround = true;
	
    void Start()
    {
        pickup = false;
        drop = false;
        hang = false;
        finish = false;

        aboveGround = true;

        hand = GameObject.Find("Hand").GetComponent<tk2dSpriteAnimator>();
        hand.AnimationEventTriggered = HandleAnimationEvent;

        if (Manager.Instance.endless)
        {
            // The purchased duration level indexes the endless-mode distance table.
            HandOfGodDistance = StorePrices.Instance.distanceEndlessHandOfGod[StoreData.Instance.HandOfGodDuration];
        }
        else
        {
            HandOfGodDistance = StorePrices.Instance.distanceRegularHandOfGod;
        }
    }

    void Update()
    {
        if (!finish)
        {
            if (!hang)
            {
                // The target sits 110 units right of and 40 units above the player, at z -100.
                Vector3 point = new Vector3(Player.Instance.transform.position.x + 110, Player.Instance.transform.position.y + 40, -100);

                transform.position = Vector3.SmoothDamp(transform.position, point, ref velocity, smoothTime);
            }
            else
            {
                // The hold point is offset from the hand. A hand at (500, 300) places the player
                // at (520, 256).
                PlayerController.Instance.HandOfGodPosX = transform.position.x + 20;
                PlayerController.Instance.HandOfGodPosY = transform.position.y - 44;

                // Distance is measured from startDis, set when the animation event fired.
                if (transform.position.x - startDis < HandOfGodDistance || !aboveGround)
                {
                    // Below y 200 the hand climbs at 100 units/s while moving 1000 units/s right,
                    // then flies level.
                    if (transform.position.y < 200)
                        transform.Translate(new Vector3(1000, 100, 0) * Time.deltaTime);
                    else
                        transform.Translate(new Vector3(1000, 0, 0) * Time.deltaTime);
                }
                else
                {
                    drop = true;
                }
            }

            // Play is called whenever the player is less than 10 units right of the hand; pickup
            // is reset in the same frame.
            if (Player.Instance.transform.position.x - transform.position.x < 10 && !pickup)
            {
                pickup = true;
            }

            if (pickup)
            {
                pickup = false;
                hand.Play();
            }

            if (drop)
            {
                // The player is released only over ground. Otherwise aboveGround turns false, and
                // the carry goes on.
                if (PlayerController.Instance.CheckIfGroundDown())
                {
                    aboveGround = true;
                    drop = false;
                    finish = true;
                    hand.Resume();
                    // Clearing the completion callback keeps a finished clip from calling back
                    // into old handlers.
                    hand.AnimationCompleted = null;
                    PlayerController.Instance.EndHandOfGod();
                    
                }
                else
                {
                    aboveGround = false;
                }
            }
        }
        else
        {
            // After release the hand speeds off to the right at 2000 units/s, and DestroyHand
            // removes it one second later.
            transform.Translate(new Vector3(2000, 0, 0) * Time.deltaTime);

            StartCoroutine(DestroyHand());
        }
    }

    IEnumerator DestroyHand()
    {
        yield return new WaitForSeconds(1);

        Destroy(gameObject);
    }

    /// <summary>
    /// Any animation event on the clip starts the carry, and the clip is paused on that frame.
    /// </summary>
    private void HandleAnimationEvent(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip, int frameNo)
    {
        hand.Pause();

        startDis = transform.position.x;

        PlayerController.Instance.StartHandOfGod();

        hang = true;
    }

}
