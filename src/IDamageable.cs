/*
 * Damage contract shared by PlayerStats and EnemyBase, with an optional knockback source and
 * force.
 */
using UnityEngine;

public interface IDamageable
{
    void TakeDamage(float amount, Vector2? knockbackSource = null, float knockbackForce = 0f);
    void Die();
}
