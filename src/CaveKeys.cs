/*
 * When an object named Player enters this trigger, PlayerController disables both jump and slide
 * keys.
 */
using UnityEngine;

public class CaveKeys : MonoBehaviour
{

    void OnTriggerEnter(Collider other)
    {
        if (other.name == "Player")
        {
            PlayerController.Instance.DisableKeysJump(true);
            PlayerController.Instance.DisableKeysSlide(true);
        }
    }

}
