using UnityEngine;

// The boss Sepiks; not an Enemy, so a hit finds it once.
public class EnemySepiks : MonoBehaviour
{
    public int maxHealth = 100;
    public int curHealth { get; private set; }

    public StatusIndicator statusIndicator;
    public Transform deathPrefab;

    void Awake()
    {
        curHealth = maxHealth;
    }

    public void DamageEnemy(int damage)
    {
        curHealth -= damage;
        statusIndicator.SetHealth(curHealth, maxHealth);

        // Dead: the death effect takes its place
        if (curHealth <= 0)
        {
            Instantiate(deathPrefab, transform.position, transform.rotation);
            Destroy(gameObject);
        }
    }
}
