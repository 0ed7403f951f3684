/*
 * Damages the player at most once, on first trigger entry, and only if a ray toward the player
 * over whatToHit layers reaches the player first, so a collider in between blocks the damage.
 */
using UnityEngine;

public class SepiksSplashDamage : MonoBehaviour {

    bool hasHitPlayer;
    public int damage = 20;
    public LayerMask whatToHit;
    public float distance;

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player" && !hasHitPlayer)
        {
            Player playerScript = other.gameObject.GetComponent<Player>();
            distance = Vector2.Distance(playerScript.transform.position, transform.position);
            RaycastHit2D hit = Physics2D.Raycast(transform.position, (playerScript.transform.position - transform.position), 20f, whatToHit);
            Debug.DrawLine(transform.position, hit.point, Color.green, 0.5f);
            if (hit.transform != null && hit.transform.tag == "Player")
            {
                playerScript.DamagePlayer(damage);
            }
            // This is set even when the ray is blocked, so later entries never damage.
            hasHitPlayer = true;
        }
    }
}
