/*
 * Starts a run on the first new touch anywhere on screen, not only on the button itself. It plays
 * the click sound when a Sound instance exists, starts the player running, slides the GUI buttons
 * up and plays the button effect. When that effect finishes, the button's own game object is
 * destroyed.
 */
using UnityEngine;

public class GoButtonFlappyJew : MonoBehaviour
{
    #region Private fields declaration

    private tk2dSpriteAnimator btnAnim;
    #endregion

    #region Unity Methods
    // Use this for initialization
    void Start()
    {
        btnAnim = GetComponent<tk2dSpriteAnimator>();
    }
    // Update is called once per frame
    void Update()
    {
        var fingersCount = Input.touchCount;

        if (fingersCount > 0)
        {
            for (int i = 0; i < Input.touchCount; i++)
            {
                // Each touch in its Began phase calls OnClick, so two fingers landing in the same
                // frame call it twice.
                if (Input.GetTouch(i).phase == TouchPhase.Began)
                {
                    OnClick();
                }
            }
        }
    }
    #endregion
    #region private methods
    void OnClick()
    {
        if (Sound.Instance)
        {
            Sound.Instance.PlayAudioClick();
        }

        PlayerFlappyJew.Instance.StartRunOnGround();
        GuiButtonsSlide.Instance.SlideUp();
        btnAnim.Play("GoButtonFx");
        // The completion callback is set after Play. It clears itself before destroying the
        // object, so the handler does not stay attached to the animator.
        btnAnim.AnimationCompleted = goBtnCompleteDelegate;
    }
    void goBtnCompleteDelegate(tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clip)
    {
        btnAnim.AnimationCompleted = null;
        Destroy(gameObject);
    }
    #endregion
}
