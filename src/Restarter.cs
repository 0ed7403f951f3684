/*
 * Any collider tagged Player that enters this trigger takes 999999 damage through
 * Player.DamagePlayer.
 */
using UnityEngine;

public class Restarter : MonoBehaviour
{

    void OnTriggerEnter2D (Collider2D other)
    {
        if (other.tag == "Player")
        {
            other.GetComponent<Player>().DamagePlayer(999999);
            Debug.Log("Player Has Died");
        }
    }
}
