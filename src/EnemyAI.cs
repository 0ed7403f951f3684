using UnityEngine;

// isAggro while the player is within aggroRange
public class EnemyAI : MonoBehaviour
{
    public float aggroRange = 10f;
    public bool isAggro;

    void Update()
    {
        GameObject player = GameObject.FindWithTag("Player");
        isAggro = player != null && Vector3.Distance(player.transform.position, transform.position) <= aggroRange;
    }
}
