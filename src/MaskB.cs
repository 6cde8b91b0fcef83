/*
 * Mask that slows the player and slashes enemies in a cone around the last move direction, with
 * knockback. Speed is multiplied on equip and divided back on unequip. Upgrade raises slash damage
 * and shortens the cooldown.
 */
using UnityEngine;

// 攻击力 + 移速 - , 可升级
public class MaskB : MonoBehaviour, IMask
{
    public Sprite icon;
    public Sprite maskSprite; // 覆盖在玩家上的精灵
    // 基础属性
    [Header("属性修正")]
    public float speedPenaltyMultiplier = 0.8f;

    // 技能参数
    [Header("技能参数")]
    public float slashDamage = 50f;
    public float slashCooldown = 3f;
    public float slashRange = 2f;
    public float slashArc = 90f;       // 攻击扇形角度
    public float knockbackPower = 15f;

    // 升级参数
    [Header("升级参数")]
    public int level = 1;
    public float damageUpgrade = 1.3f;
    public float cooldownUpgrade = 0.9f; // 冷却缩短10%

    // 接口实现
    public string MaskName => "狂暴面具";
    public Sprite Icon => icon;
    public Sprite MaskSprite => maskSprite;
    public float CurrentCooldown => slashCooldown;
    public float MaxCooldown => slashCooldown;

    // 装备时应用属性
    public void OnEquip(PlayerController player)
    {
        // Base speed 5 becomes 4 with the default 0.8.
        player.stats.moveSpeedMultiplier *= speedPenaltyMultiplier;
    }

    // 卸下时移除属性
    public void OnUnequip(PlayerController player)
    {
        player.stats.moveSpeedMultiplier /= speedPenaltyMultiplier;
    }

    // 释放技能（前方扇形斩）
    public void UseAbility()
    {
        Vector2 attackDirection = FindObjectOfType<PlayerController>().LastMoveDirection;
        if(attackDirection.magnitude < 0.1f) attackDirection = Vector2.right;

        // 扇形范围检测
        var hits = Physics2D.OverlapCircleAll(transform.position, slashRange);
        foreach(var hit in hits)
        {
            if(hit.CompareTag("Enemy"))
            {
                // 计算敌人是否在扇形范围内
                Vector2 dirToEnemy = (hit.transform.position - transform.position).normalized;
                float angle = Vector2.Angle(attackDirection, dirToEnemy);
                // With a 90° arc, an enemy up to 45° off the facing direction is hit, and one at
                // 60° is skipped.
                if(angle <= slashArc / 2)
                {
                    hit.GetComponent<EnemyBase>()?.TakeDamage(slashDamage, transform.position, knockbackPower);
                }
            }
        }
    }

    // 升级逻辑
    public void Upgrade()
    {
        level++;
        slashDamage *= damageUpgrade;
        // One upgrade takes damage from 50 to 65 and cooldown from 3 to 2.7 seconds.
        slashCooldown *= cooldownUpgrade;
    }

    /// <summary>
    /// Level 1 costs 150 and level 2 costs 300.
    /// </summary>
    public int GetUpgradeCost() => level * 150;
}
