/*
 * Ranged enemy that shoots when the player is inside both detectionRadius and attackRange, moves
 * toward the player when only detected, and patrols otherwise. Each shot aims at the player's
 * position at that moment and spawns a Projectile carrying currentDamage.
 */
using System.Collections;
using UnityEngine;

public class EnemyRanged : EnemyBase
{
    [Header("远程特有参数")]
    public GameObject projectilePrefab;
    public float attackRange = 8f;
    public float fireRate = 1f;
    public float projectileSpeed = 10f;
    public Animator animator;

    protected override IEnumerator AIStateMachine()
    {
        while(true)
        {
            if (playerTransform == null)
            {
                yield return new WaitForSeconds(1f);
                continue;
            }

            float distanceToPlayer = Vector2.Distance(transform.position, playerTransform.position);

            if(distanceToPlayer <= detectionRadius)
            {
                // With the defaults (detection 6, range 8), a detected player is always in range,
                // so ChasePlayer runs only when attackRange is set below detectionRadius. The
                // velocity it sets holds through the half-second check interval.
                if (distanceToPlayer <= attackRange)
                {
                    // The check waits for each shot's fireRate interval, so shots come fireRate plus
                    // the half-second check apart.
                    yield return StartCoroutine(ShootRoutine());
                    currentState = State.Chase;
                }
                else ChasePlayer();
            }
            else
            {
                currentState = State.Patrol; // 玩家离开后恢复巡逻
                yield return StartCoroutine(PatrolRoutine());
            }

            yield return new WaitForSeconds(0.5f); // 状态检查间隔
        }
    }

    IEnumerator ShootRoutine()
    {
        // 射击动作
        animator.SetBool("IsAttack", true);

        // 计算弹道
        Vector2 targetPos = playerTransform.position;
        Vector2 shootDir = (targetPos - (Vector2)transform.position).normalized;

        // 生成子弹
        GameObject bullet = Instantiate(projectilePrefab, transform.position, Quaternion.identity);
        // After spawning, the routine waits fireRate seconds, so a larger value means slower fire.
        bullet.GetComponent<Projectile>().Initialize(shootDir, currentDamage, projectileSpeed);

        // 射击间隔
        yield return new WaitForSeconds(fireRate);
        animator.SetBool("IsAttack", false);
        yield return null;
    }
}
