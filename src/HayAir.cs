/*
 * Sits on a trigger child of a falling hay bale. Once the bale is less than 700 units ahead of the
 * player in x, gravity is turned on for the parent's Rigidbody. On contact with Player, an
 * invulnerable player, Player mode and Messiah mode all spawn an explosion, play the break sound
 * and destroy the bale. In any other mode nothing happens, and the bale can still break on a later
 * contact. HayDestroyed blocks repeat triggers before the destroy takes effect.
 */
using UnityEngine;

public class HayAir : MonoBehaviour {

    private GameObject HayExplode;
    private bool HayDestroyed;
    private Transform Hay;

    /// <summary>
    /// Holds hay position minus player position, so a positive x means the hay is ahead.
    /// </summary>
    private Vector3 distanceToPlayer;
    private bool HayPushed;

    private Rigidbody HayGravity;

    void Start()
    {
        HayDestroyed = false;
        HayPushed = false;
        HayExplode = Resources.Load("PrefabEffects/BoxExplode") as GameObject;
        Hay = transform.parent;

        HayGravity = Hay.GetComponent<Rigidbody>();
    }

    void Update()
    {
        distanceToPlayer = transform.position - Player.Instance.transform.position;

        // A negative x also passes, so hay already behind the player is released too.
        if (distanceToPlayer.x < 700 && !HayPushed)
        {
            HayPushed = true;
            HayGravity.useGravity = true;
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (!HayDestroyed && other.name == "Player")
        {
            // Invulnerability is checked first, so it overrides any mode penalty.
            if (PlayerController.Instance.playerCantDie)
            {

                HayDestroyed = true;
                // Passing a Vector2 drops z, and the effect spawns at z 0.
                Instantiate(HayExplode, new Vector2(transform.position.x, transform.position.y), transform.rotation);

                if (Sound.Instance)
                {
                    Sound.Instance.PlayAudioBreak();
                }

                Destroy(Hay.gameObject);
            }
            else if (PlayerController.Instance.PlayerMode == PlayerController.playerMode.Player)
            {

                HayDestroyed = true;
                Instantiate(HayExplode, new Vector2(transform.position.x, transform.position.y), transform.rotation);

                if (Sound.Instance)
                {
                    Sound.Instance.PlayAudioBreak();
                }

                Destroy(Hay.gameObject);

                // Only Player mode costs one faith, then grants a spell of invulnerability and
                // stumbles the player.
                Score.Instance.ChangeFaithBar(-1);

                PlayerController.Instance.StartPlayerCantDie();

                Player.Instance.PlayerStumble();
            }
            else if (PlayerController.Instance.PlayerMode == PlayerController.playerMode.Messiah)
            {
                HayDestroyed = true;
                Instantiate(HayExplode, new Vector2(transform.position.x, transform.position.y), transform.rotation);

                if (Sound.Instance)
                {
                    Sound.Instance.PlayAudioBreak();
                }

                Destroy(Hay.gameObject);
            }

        }
    }
   
    



}
