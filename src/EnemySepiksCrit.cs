using UnityEngine;

// The boss's weak spot: hands the damage to the EnemySepiks on its parent
public class EnemySepiksCrit : MonoBehaviour
{
    public void DamageEnemy(int damage)
    {
        transform.parent.GetComponent<EnemySepiks>().DamageEnemy(damage);
    }
}
