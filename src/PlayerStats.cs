/*
 * Holds player health plus the speed and damage multipliers that masks adjust, and reports health
 * changes to the HUD.
 */
using UnityEngine;

public class PlayerStats : MonoBehaviour, IDamageable
{
    [Header("基础属性")]
    public float maxHealth = 100f;
    public float currentHealth;
    public float baseMoveSpeed = 5f;

    [Header("动态属性")]
    public float moveSpeedMultiplier = 1f; // 由Buff或面具调整
    public float damageTakenMultiplier = 1f; // 统一伤害倍率（由机制B调整）

    [Header("组件引用")]
    public PlayerController controller;

    /// <summary>
    /// Base speed 5 with MaskA's 1.2 gives 6.
    /// </summary>
    public float CurrentMoveSpeed => baseMoveSpeed * moveSpeedMultiplier;

    void Start()
    {
        // 满血开局
        currentHealth = maxHealth;
        BattleUI.Instance.InitHp(maxHealth);
    }

    public void TakeDamage(float amount, Vector2? knockbackSource = null, float knockbackForce = 0f)
    {
        // Incoming damage is scaled: 10 with MaskA's 0.9 becomes 9.
        float finalDamage = amount * damageTakenMultiplier;
        currentHealth -= finalDamage;
        BattleUI.Instance.SetHp(currentHealth);
        Debug.Log($"机制B宝宝受到 {finalDamage} 点伤害!");

        if (knockbackForce > 0 && knockbackSource != null)
        {
            // Knockback goes through the controller, which pushes the Rigidbody2D away from the
            // source.
            controller.ApplyKnockback(knockbackSource.Value, knockbackForce);
        }

        if (currentHealth <= 0)
        {
            Die();
        }
    }

    public void Die()
    {
        Debug.Log($"机制B，他死了，豪横");
    }

    public void Heal(float amount)
    {
        // Healing never raises health above maxHealth.
        currentHealth = Mathf.Min(currentHealth + amount, maxHealth);
        BattleUI.Instance.SetHp(currentHealth);
    }
}
