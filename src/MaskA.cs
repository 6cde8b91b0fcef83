/*
 * Mask that raises move speed, lowers damage taken and fires a projectile in the player's last
 * move direction. OnEquip multiplies by the same factors that OnUnequip divides by, so a matched
 * pair of calls restores the player's stats. Upgrade raises fire rate and damage.
 */
using UnityEngine;

// 攻击速度 + 移动速度，可升级
public class MaskA : MonoBehaviour, IMask
{
    public Sprite icon;
    public Sprite maskSprite; // 覆盖在玩家上的精灵
    // 基础属性
    [Header("属性修正")]
    public float speedBonusMultiplier = 1.2f;    // 移速+20%
    public float damageTakenMultiplier = 0.9f;   // 受伤-10%

    // 战斗参数
    [Header("战斗参数")]
    public GameObject projectilePrefab;
    public float fireRate = 2f;       // 射速（次/秒）
    public float damage = 20f;
    public float projectileSpeed = 15f;

    // 升级参数
    [Header("升级参数")]
    public int level = 1;
    public float fireRateUpgrade = 1.5f; // 射速升级倍数
    public float damageUpgrade = 1.2f;

    // 接口实现
    public string MaskName => "专注面具";
    public Sprite Icon => icon;
    public Sprite MaskSprite => maskSprite;
    /// <summary>
    /// The cooldown is the fire interval: 2 shots per second gives 0.5 s, and after one upgrade 3
    /// per second gives about 0.33 s.
    /// </summary>
    public float CurrentCooldown => 1f / fireRate;
    public float MaxCooldown => 1f / fireRate;

    // 装备时应用属性
    public void OnEquip(PlayerController player)
    {
        player.stats.moveSpeedMultiplier *= speedBonusMultiplier;
        player.stats.damageTakenMultiplier *= damageTakenMultiplier;
    }

    // 卸下时移除属性
    public void OnUnequip(PlayerController player)
    {
        player.stats.moveSpeedMultiplier /= speedBonusMultiplier;
        player.stats.damageTakenMultiplier /= damageTakenMultiplier;
    }

    // 释放技能（主动射击瞄准方向）
    public void UseAbility()
    {
        // 获取玩家最后移动方向（作为瞄准方向）
        Vector2 shootDirection = FindObjectOfType<PlayerController>().LastMoveDirection;
        // A player who has not moved has a zero direction, so shots then go right.
        if (shootDirection.magnitude < 0.1f) shootDirection = Vector2.right; // 默认右向

        // 生成弹幕
        GameObject bullet = Instantiate(projectilePrefab, transform.position, Quaternion.identity);
        bullet.GetComponent<Projectile>().Initialize(shootDirection, damage, projectileSpeed);
    }

    // 升级逻辑
    public void Upgrade()
    {
        level++;
        fireRate *= fireRateUpgrade;
        // One upgrade takes damage from 20 to 24.
        damage *= damageUpgrade;
    }

    /// <summary>
    /// Level 1 costs 100 and level 2 costs 200.
    /// </summary>
    public int GetUpgradeCost() => level * 100;
}
