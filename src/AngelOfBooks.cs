/*
 * Follows the player and pulls nearby collectibles toward itself over a set travel distance, then
 * flies off and destroys itself. On Start it plays its sound, starts the background effect and
 * takes the distance from store prices, indexed by magnet duration in endless mode. Each Update
 * first latches a start position once the player is within 500 units, then either chases and
 * attracts or, past the distance, leaves.
 */
using UnityEngine;
using System.Collections;

public class AngelOfBooks : MonoBehaviour
{
    public float AngelOfBooksDistance = 9000f;

    private bool start;
    private float startDis;

    private float smoothTime = 0.3F;
    private Vector3 velocity = Vector3.zero;


    private void Start()
    {
        startDis = 0.0f;

        if (Sound.Instance)
        {
            Sound.Instance.PlayAudioAngelOfBooks();
            GameSettings.Instance.StartAngelOfBooksAndLoveBg();
        }

        if (Manager.Instance.endless)
        {
            AngelOfBooksDistance = StorePrices.Instance.distanceEndlessMagnet[StoreData.Instance.MagnetDuration];
        }
        else
        {
            AngelOfBooksDistance = StorePrices.Instance.distanceRegularMagnet;
        }
    }

    private void Update()
    {
        // Until this latches, startDis stays 0, so the check below measures from x 0.
        if (Player.Instance.transform.position.x - transform.position.x < 500 && start == false)
        {
            start = true;
            startDis = transform.position.x;
        }

        // Example: startDis 1000 and distance 9000 keep the chase going until x reaches 10500.
        if (transform.position.x - startDis < AngelOfBooksDistance + 500)
        {
            Vector3 targetPosition = new Vector3(Player.Instance.transform.position.x + 300, Player.Instance.transform.position.y + 120, 0);

            transform.position = Vector3.SmoothDamp(transform.position, targetPosition, ref velocity, smoothTime);

            Collider[] hitColliders = Physics.OverlapSphere(transform.position, 400);
            for (int i = 0; i < hitColliders.Length; i++)
            {
                // Matches by object name, not tag, and calls GoToAngel through SendMessage.
                if (hitColliders[i].name == "Book" || hitColliders[i].name == "Hala")
                {
                    hitColliders[i].SendMessage("GoToAngel");
                }
            }
        }
        else
        {
            // This branch runs every frame once past the distance, repeating these calls until the
            // object is destroyed.
            GameSettings.Instance.StopAngelOfBooksAndLoveBg();
            transform.Translate(new Vector3(2000f, 0, 0) * Time.deltaTime);
            StartCoroutine(DestroyAngel());
        }
    }

    private IEnumerator DestroyAngel()
    {
        yield return new WaitForSeconds(1f);
        Destroy(gameObject);

    }
}
