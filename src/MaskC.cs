/*
 * Mask that inverts the player's controls for three seconds each time it is equipped. Its ability
 * damages and knocks back every Enemy-tagged collider within shockwaveRadius. Upgrade widens the
 * radius and raises damage.
 */
using UnityEngine;

// 反转方向键，可升级
public class MaskC : MonoBehaviour, IMask
{
    public Sprite icon;
    public Sprite maskSprite; // 覆盖在玩家上的精灵
    // 技能参数
    [Header("技能参数")]
    public float shockwaveRadius = 5f;
    public float damage = 30f;
    public float knockbackForce = 20f;
    public float cooldown = 12f;

    // 升级参数
    [Header("升级参数")]
    public int level = 1;
    public float radiusUpgrade = 1.5f;
    public float damageUpgrade = 1.3f;

    // 接口实现
    public string MaskName => "禁锢面具";
    public Sprite Icon => icon;
    public Sprite MaskSprite => maskSprite;
    /// <summary>
    /// The ability cooldown reads the cooldown field, 12 s by default.
    /// </summary>
    public float CurrentCooldown => cooldown;
    public float MaxCooldown => 12f;
    public float InvertDuration => 3f;

    public void OnEquip(PlayerController player)
    {
        // PlayerController ignores this while controls are already inverted, so re-equipping does
        // not extend the effect.
        player.SetInvertedControls(true, InvertDuration);
    }

    public void OnUnequip(PlayerController player)
    {
        
    }

    // 释放技能（生成冲击波）
    public void UseAbility()
    {
        // 检测范围内敌人
        var hits = Physics2D.OverlapCircleAll(transform.position, shockwaveRadius);
        foreach (var hit in hits)
        {
            if(hit.CompareTag("Enemy"))
            {
                hit.GetComponent<EnemyBase>()?.TakeDamage(damage, transform.position, knockbackForce);
            }
        }
    }

    // 升级逻辑
    public void Upgrade()
    {
        level++;
        shockwaveRadius *= radiusUpgrade;
        // One upgrade takes the radius from 5 to 7.5 and damage from 30 to 39.
        damage *= damageUpgrade;
    }

    public int GetUpgradeCost() => level * 120;


}
