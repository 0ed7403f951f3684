/*
 * Applies a punch when this trigger collider touches another. A randomly pitched whoosh plays on
 * every contact. If the other collider carries Enemy or EnemySepiks, it takes punchDamage, a
 * landing sound plays, and a short-lived hit effect and a flung damage number spawn at the punch
 * position. The two enemy branches are independent, so a collider with both components is damaged
 * twice.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerPunch : MonoBehaviour {

    /// <summary>
    /// Any contact needs index 0 and any enemy hit needs index 1; a shorter array throws on the
    /// first such contact.
    /// </summary>
    public AudioSource[] punchSound; //0 is woosh, 1 is land
    public Transform punchEffect;
    public int punchDamage;
    public Transform damageTextPrefab;

    
    void OnTriggerEnter2D(Collider2D other)
    {
        Debug.Log("FALCON PUNCH");

            if (other != null)
            {
                    punchSound[0].pitch = UnityEngine.Random.Range(0.9f, 1.1f);
                    punchSound[0].Play();

                    Enemy enemy = other.GetComponent<Enemy>();
                    EnemySepiks enemySepik = other.GetComponent<EnemySepiks>();

                    if (enemy != null)
                    {
                        punchSound[1].pitch = UnityEngine.Random.Range(0.9f, 1.1f);
                        punchSound[1].Play();
                        enemy.DamageEnemy(punchDamage);
                        Transform clone = Instantiate(punchEffect, transform.position, transform.rotation) as Transform; //punch effect
                        Destroy(clone.gameObject, 0.5f);
                        // The prefab must carry both Text and Rigidbody2D, because GetComponent
                        // returns null otherwise and the lines below throw.
                        Transform clone2 = Instantiate(damageTextPrefab, transform.position, transform.rotation) as Transform; //floating damage text
                        Rigidbody2D text_rb = clone2.GetComponent<Rigidbody2D>();
                        Text text = clone2.GetComponent<Text>();
                        text.text = punchDamage.ToString();
                        text.color = Color.white;
                        // With int arguments Random.Range excludes the maximum, so the push is 150
                        // to 199 along the text's local right axis.
                        text_rb.AddForce(clone2.transform.right * Random.Range(150, 200));
                        Destroy(clone2.gameObject, 2f);
                }

                if (enemySepik != null)
                {
                    punchSound[1].pitch = UnityEngine.Random.Range(0.9f, 1.1f);
                    punchSound[1].Play();
                    enemySepik.DamageEnemy(punchDamage);
                    Transform clone = Instantiate(punchEffect, transform.position, transform.rotation) as Transform; //punch effect
                    Destroy(clone.gameObject, 0.5f);
                    Transform clone2 = Instantiate(damageTextPrefab, transform.position, transform.rotation) as Transform; //floating damage text
                    Rigidbody2D text_rb = clone2.GetComponent<Rigidbody2D>();
                    Text text = clone2.GetComponent<Text>();
                    text.text = punchDamage.ToString();
                    text.color = Color.white;
                    text_rb.AddForce(clone2.transform.right * Random.Range(150, 200));
                    Destroy(clone2.gameObject, 2f);
                }

            }
    }
}
