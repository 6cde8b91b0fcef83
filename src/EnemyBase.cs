/*
 * Base enemy that scales its stats by difficulty on Start, then runs a coroutine loop. The loop
 * chases the player inside detectionRadius and otherwise patrols around the spawn point.
 * TakeDamage lowers health and applies an optional knockback impulse; Die drops a gold prefab,
 * destroys the enemy and asks the EndgameTrigger to open. Touching the player deals currentDamage
 * through IDamageable. Subclasses override AIStateMachine and reuse PatrolRoutine, ChasePlayer and
 * the shared state fields.
 */
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(Rigidbody2D), typeof(Collider2D))]
public class EnemyBase : MonoBehaviour, IDamageable
{
    [Header("基础属性")]
    public float baseMaxHealth = 50f;
    public float baseDamage = 10f;
    public float moveSpeed = 3f;
    public int goldReward = 10;

    [Header("AI设置")]
    public float detectionRadius = 6f;
    public float patrolRadius = 3f;
    public float patrolWaitTime = 1f;

    protected float currentDamage;
    protected float currentHealth;
    protected Rigidbody2D rb;
    protected Transform playerTransform;
    protected Vector2 startPosition; // 用于巡逻参考
    protected enum State { Patrol, Chase }
    protected State currentState = State.Patrol;

    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        // The player is looked up only here. A null result makes the AI loops wait in one-second
        // steps.
        playerTransform = GameObject.FindWithTag("Player")?.transform;
        startPosition = transform.position;
        InitializeStats();
        StartCoroutine(AIStateMachine());
    }

    // 根据难度初始化属性
    protected virtual void InitializeStats()
    {
        // Example at level 3 (multiplier 1.2): damage 10 + 0.2 × 0.5 = 10.1, health 50 × 1.2 = 60,
        // speed 3 × 1.2 = 3.6. moveSpeed is scaled in place.
        float difficulty = GameManager.Instance.DifficultyMultiplier;
        currentDamage = baseDamage + (difficulty - 1) * 0.5f; // 攻击力增长
        currentHealth = baseMaxHealth * difficulty; // 生命值随难度增长
        moveSpeed *= difficulty;
    }

    // AI状态机
    protected virtual IEnumerator AIStateMachine()
    {
        while (true)
        {
            if(playerTransform == null)
            {
                yield return new WaitForSeconds(1f);
                continue;
            }

            float distanceToPlayer = Vector2.Distance(transform.position, playerTransform.position);

            // 状态切换
            if(distanceToPlayer <= detectionRadius)
            {
                currentState = State.Chase;
            }
            else currentState = State.Patrol;

            // 执行状态
            switch (currentState)
            {
                case State.Patrol:
                    // The patrol runs to completion, including its wait, before the distance is
                    // checked again.
                    yield return StartCoroutine(PatrolRoutine());
                    break;
                case State.Chase:
                    // Chase sets velocity once and yields a frame, so the enemy is re-aimed every
                    // frame while the player stays in range.
                    ChasePlayer();
                    yield return null;
                    break;
            }
        }
    }

    // 巡逻逻辑
    protected virtual IEnumerator PatrolRoutine()
    {
        Vector2 randomDirection = Random.insideUnitCircle * patrolRadius;
        // The target is a random point within patrolRadius of the spawn point, not of the current
        // position.
        Vector2 patrolTarget = startPosition + randomDirection;

        // 移动到巡逻点
        while(Vector2.Distance(transform.position, patrolTarget) > 0.5f)
        {
            // Exits early when another routine switches the state away from Patrol.
            if (currentState != State.Patrol) yield break;
            Vector2 dir = (patrolTarget - (Vector2)transform.position).normalized;
            rb.velocity = dir * moveSpeed * 0.7f; // 巡逻时速度减慢
            yield return null;
        }

        // 停止并等待
        rb.velocity = Vector2.zero;
        yield return new WaitForSeconds(patrolWaitTime);
    }

    // 追击玩家
    protected virtual void ChasePlayer()
    {
        if (playerTransform == null) return;
        Vector2 dir = (playerTransform.position - transform.position).normalized;
        rb.velocity = dir * moveSpeed;
    }

    // 受击处理
    public void TakeDamage(float amount, Vector2? knockbackSource = null, float knockbackForce = 0f)
    {
        Debug.Log($"敌人受到 {amount} 点伤害");
        currentHealth -= amount;

        // Knockback needs both a source position and a positive force.
        if (knockbackSource != null && knockbackForce > 0)
        {
            // The direction points from the source to the enemy, so the push moves the enemy away
            // from the hit.
            Vector2 knockbackDir = ((Vector2)transform.position - knockbackSource.Value).normalized;
            rb.AddForce(knockbackDir * knockbackForce, ForceMode2D.Impulse);
        }

        if (currentHealth <= 0)
            Die();
    }

    // 死亡处理
    public void Die()
    {
        // 掉落金币
        Instantiate(Resources.Load<GameObject>("Prefabs/Gold"), transform.position, Quaternion.identity);
        // Destroy takes effect at the end of the frame, so the portal call below still runs.
        Destroy(gameObject);
        // 达成目标后击杀即开启传送门
        FindObjectOfType<EndgameTrigger>()?.Open();
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if(other.CompareTag("Player"))
        {
            var player = other.GetComponent<IDamageable>();
            player?.TakeDamage(currentDamage);
        }
    }
}
