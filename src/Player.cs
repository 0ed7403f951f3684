/*
 * Keeps the hero's health and shows it on the PlayerStatusIndicator HUD, which Start looks up, so
 * DamagePlayer needs Start to have run; death destroys the player and asks to reload the current
 * level.
 */
using UnityEngine;

public class Player : MonoBehaviour
{
    public int maxHealth = 100;
    public int curHealth { get; private set; }

    StatusIndicator statusIndicator;

    void Awake()
    {
        curHealth = maxHealth;
    }

    void Start()
    {
        // The HUD
        statusIndicator = GameObject.FindWithTag("PlayerStatusIndicator").GetComponent<StatusIndicator>();
        statusIndicator.SetHealth(curHealth, maxHealth);
    }

    public void DamagePlayer(int damage)
    {
        curHealth -= damage;
        statusIndicator.SetHealth(curHealth, maxHealth);
        statusIndicator.HitVignette();

        // Dead: restart the level
        if (curHealth <= 0)
        {
            Destroy(gameObject);
            Application.LoadLevel(Application.loadedLevelName);
        }
    }
}
