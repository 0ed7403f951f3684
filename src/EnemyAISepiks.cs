using UnityEngine;

// The boss Sepiks' aggro, read by StatusNameFadeSepiks
public class EnemyAISepiks : EnemyAI
{
}
