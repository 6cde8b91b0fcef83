using UnityEngine;

public interface IMask
{
    string MaskName { get; }        // 面具名称
    Sprite Icon { get; }          // UI图标
    Sprite MaskSprite { get; }     // 覆盖在玩家上的精灵
    void OnEquip(PlayerController player); // 装备时触发
    void OnUnequip(PlayerController player); // 卸下时触发
    void UseAbility();             // 释放技能
    /// <summary>
    /// The masks return a fixed value here rather than a running timer.
    /// </summary>
    float CurrentCooldown { get; }  // 当前冷却时间
    float MaxCooldown { get; }      // 最大冷却时间
    void Upgrade();                // 升级（关卡内可用）
    /// <summary>
    /// Each mask charges its level times a fixed per-mask base.
    /// </summary>
    int GetUpgradeCost();          // 升级所需金币
}
