/*
 * Moving damage carrier. Initialize sets its damage, speed and velocity and schedules destruction
 * after lifetime. On trigger contact the projectile ignores ownerTag, is destroyed by walls, and
 * damages a Player or Enemy it hits and is destroyed.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody2D), typeof(Collider2D))]
public class Projectile : MonoBehaviour
{
    public float speed = 15f;
    public float damage = 20f;
    public float lifetime = 2f;
    public string ownerTag = "Player"; // 区分伤害来源

    // 初始化方向和速度
    public void Initialize(Vector2 direction, float dmg, float spd)
    {
        damage = dmg;
        speed = spd;
        GetComponent<Rigidbody2D>().velocity = direction * speed;
        Destroy(gameObject, lifetime); // 超时销毁
    }


    void OnTriggerEnter2D(Collider2D other)
    {
        // 忽略发射者
        if (other.CompareTag(ownerTag)) return;

        // 检测墙壁
        if (other.CompareTag("Wall"))
        {
            Destroy(gameObject);
        }
        // 检测玩家/敌人
        if (other.CompareTag("Player") || other.CompareTag("Enemy"))
        {
            var target = other.GetComponent<IDamageable>();
            // No knockback is passed, so hits only deal damage.
            target?.TakeDamage(damage);
            Destroy(gameObject); // 命中即销毁
        }
    }

    public void IgnoreCollision(Collider2D colliderToIgnore)
    {
        Collider2D selfCollider = GetComponent<Collider2D>();
        // Stops physics contact between this projectile and the given collider.
        Physics2D.IgnoreCollision(selfCollider, colliderToIgnore);
    }
}
