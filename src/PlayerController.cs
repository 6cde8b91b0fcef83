/*
 * Reads movement and mask input each frame and manages the equipped mask. Update moves the
 * Rigidbody2D and switches masks on keys 1 to 3. It fires the mask ability on Space once the
 * cooldown has passed, and upgrades the mask on U when GameManager can pay the cost. EquipMask
 * unequips the previous mask before equipping the new one, so stat changes made in OnEquip are
 * undone in OnUnequip. The list holds at most one mask.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(Rigidbody2D), typeof(PlayerStats))]
public class PlayerController : MonoBehaviour
{
    [Header("组件")]
    public Rigidbody2D rb;
    public PlayerStats stats;
    public Animator animator;
    public Animator ani2;

    [Header("外观")]
    public SpriteRenderer maskSpriteRenderer; // 拖拽Mask子物体的SpriteRenderer

    [Header("状态")]
    public bool controlsInverted = false;    // 标记控制反转状态

    // 记录最后移动方向
    public Vector2 LastMoveDirection { get; private set; }

    [Header("面具系统")]
    public MonoBehaviour[] availableMaskComponents; // 预先挂载的面具组件
    private List<IMask> currentMasks = new();       // 当前装备的面具
    private float nextAbilityTime;                  // 技能冷却结束时间

    /// <summary>
    /// Start replaces any inspector references with the components found on this object.
    /// </summary>
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        animator = GetComponent<Animator>();
        stats = GetComponent<PlayerStats>();
    }

    void Update()
    {
        // 移动（反转时方向相反）
        Vector2 move = new Vector2(Input.GetAxisRaw("Horizontal"), Input.GetAxisRaw("Vertical"));
        if (controlsInverted) move = -move;
        // The direction is kept while the player is idle, so masks can still aim at the last
        // facing.
        if (move != Vector2.zero) LastMoveDirection = move.normalized;
        // Normalizing keeps diagonal speed equal to straight speed.
        rb.velocity = move.normalized * stats.CurrentMoveSpeed;

        // 1-3 切换面具
        for (int i = 0; i < 3; i++)
            if (Input.GetKeyDown(KeyCode.Alpha1 + i)) EquipMask(i);

        IMask mask = GetCurrentMask();
        if (mask == null) return;
        // 空格释放技能，受冷却限制
        if (Input.GetKey(KeyCode.Space) && Time.time >= nextAbilityTime)
        {
            mask.UseAbility();
            // The cooldown is read from the mask at the time of use, so an upgrade applies from
            // the next cast.
            nextAbilityTime = Time.time + mask.CurrentCooldown;
        }
        // U 花费灵魂升级面具
        if (Input.GetKeyDown(KeyCode.U) && GameManager.Instance.SpendGold(mask.GetUpgradeCost()))
            mask.Upgrade();
    }

    // 装备面具（外部调用）
    public void EquipMask(int index)
    {
        // Out-of-range indices, and components that do not implement IMask, leave the current mask
        // equipped.
        if (index < 0 || index >= availableMaskComponents.Length) return;

        var maskComponent = availableMaskComponents[index] as IMask;
        if (maskComponent == null) return; // 类型兼容

        foreach (var mask in currentMasks)
            mask.OnUnequip(this);
        currentMasks.Clear();
        currentMasks.Add(maskComponent);
        maskComponent.OnEquip(this);
        // 更新外观
        maskSpriteRenderer.sprite = maskComponent.MaskSprite;
        BattleUI.Instance.SetMask(index);
    }

    // 获取当前装备的面具（供技能系统使用）
    public IMask GetCurrentMask()
    {
        return currentMasks.Count > 0 ? currentMasks[0] : null;
    }

    // 获取所有面具
    public List<IMask> GetAllMasks()
    {
        return currentMasks;
    }

    // 击退效果
    public void ApplyKnockback(Vector2 sourcePosition, float force)
    {
        Vector2 direction = ((Vector2)transform.position - sourcePosition).normalized;
        rb.AddForce(direction * force, ForceMode2D.Impulse);
    }

    public void SetInvertedControls(bool inverted, float duration = 0f)
    {
        StartCoroutine(InvertRoutine(duration));
    }

    IEnumerator InvertRoutine(float duration)
    {
        // A second call made while controls are inverted ends at once, so only the first call's
        // timer restores control.
        if (!controlsInverted)
        {
            controlsInverted = true;

            // 效果持续时间
            yield return new WaitForSeconds(duration);
            controlsInverted = false;
            // 恢复控制
        }
    }
}
