/*
 * Melee enemy whose loop charges when the player is within detectionRadius and patrols otherwise.
 * A charge stops the enemy, plays a prep animation, locks its direction at the end of the prep
 * time and dashes for up to 1.5 seconds. The dash ends early when a short raycast meets the Wall
 * layer. Either way OnWallHit stuns the enemy and starts a patrol that runs on its own until the
 * next charge sets the state to Chase.
 */
using System.Collections;
using UnityEngine;

public class EnemyMelee : EnemyBase
{
    [Header("近战特有参数")]
    public float chargeSpeed = 8f;
    public float chargePrepTime = 0.5f; // 冲锋前的蓄力时间
    public float stunDuration = 0.3f;  // 撞墙后的硬直时间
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

            // The check waits for each charge or patrol to finish before the next one starts.
            if (distanceToPlayer <= detectionRadius)
                yield return StartCoroutine(PerformCharge());
            else yield return StartCoroutine(PatrolRoutine());

            yield return new WaitForSeconds(0.5f); // 状态检查间隔
        }
    }

    IEnumerator PerformCharge()
    {
        // 蓄力预警阶段
        currentState = State.Chase; // 撞墙后开始的巡逻就此退出
        rb.velocity = Vector2.zero;
        animator.SetTrigger("ChargePrep");
        // The charge direction is taken only after this wait, so the player can move out of the
        // line before it is locked.
        yield return new WaitForSeconds(chargePrepTime);

        // 冲锋方向锁定
        Vector2 chargeDirection = (playerTransform.position - transform.position).normalized;

        // 执行冲锋
        animator.SetBool("IsCharging", true);
        float chargeTimer = 0f;
        // At the default chargeSpeed of 8, this caps a charge at about 12 units.
        float maxChargeTime = 1.5f; // 最大冲锋时间（防止卡墙）

        while (chargeTimer < maxChargeTime)
        {
            rb.velocity = chargeDirection * chargeSpeed;
            chargeTimer += Time.deltaTime;

            // 检测是否撞墙（使用Raycast）
            RaycastHit2D hit = Physics2D.Raycast(transform.position, chargeDirection, 0.5f, LayerMask.GetMask("Wall"));
            if (hit.collider != null)
            {
                OnWallHit();
                yield break;
            }
            
            yield return null;
        }
        OnWallHit();
    }

    void OnWallHit()
    {
        // 撞墙眩晕
        animator.SetBool("IsCharging", false);
        animator.SetTrigger("Stunned");
        rb.velocity = Vector2.zero;

        // 停止冲锋协程
        StopCoroutine(nameof(PerformCharge));
        currentState = State.Patrol;
        StartCoroutine(PatrolRoutine());
    }
}
