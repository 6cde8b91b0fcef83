/*
 * Behaviour tests for the player, the three masks, enemies, soul pickups, the portal and
 * projectiles. Each test starts from Play.Begin and checks positions, velocities, health, gold and
 * HUD text after a fixed number of frames. The expected numbers depend on the prefab values that
 * Host.Arena sets and on how far objects move each frame.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayerTests
{
    /// <summary>
    /// Counts Projectile objects within 20 of the origin to tell how many shots are in flight.
    /// </summary>
    static int Shots() => Physics2D.OverlapCircleAll(Vector2.zero, 20).Count(c => c.GetComponent<Projectile>() != null);

    [Fact]
    public void MovingUsesStatSpeedAndKeepsLastDirection()
    {
        Play.Begin();
        PlayerController player = Play.Player;

        // At base speed the player moves 5 units in 50 frames.
        Play.Frames(50, KeyCode.D);
        Assert.Equal(5f, player.transform.position.x, 3);
        Play.Frames(1);
        Assert.Equal(Vector2.zero, player.rb.velocity);
        Assert.Equal(Vector2.right, player.LastMoveDirection);

        // All three keys are held for both frames. Mask A's 1.2 multiplier turns base speed 5 into
        // 6, and the diagonal direction is normalized.
        Play.Frames(2, KeyCode.Alpha1, KeyCode.W, KeyCode.A);
        Assert.Equal(6f, player.rb.velocity.magnitude, 3);
        Assert.Equal(new Vector2(-1, 1).normalized, player.LastMoveDirection);
    }

    [Fact]
    public void KeysOneToThreeWearMasksAndSwapTakesMultipliersBack()
    {
        Play.Begin();
        PlayerStats stats = Play.Player.stats;

        Play.Frames(1, KeyCode.Alpha1);
        Assert.Equal(1.2f, stats.moveSpeedMultiplier, 4);
        Assert.Equal(0.9f, stats.damageTakenMultiplier, 4);
        Assert.Same(Resources.Load<Sprite>("Mask/MaskA_Icon"), BattleUI.Instance.maskImage.sprite);
        Assert.Same(Play.Player.GetComponent<MaskA>().maskSprite, Play.Player.maskSpriteRenderer.sprite);

        // Mask B replaces A's multipliers instead of stacking with them: damage taken returns to 1
        // and speed becomes 0.8.
        Play.Frames(1, KeyCode.Alpha2);
        Assert.Equal(0.8f, stats.moveSpeedMultiplier, 4);
        Assert.Equal(1f, stats.damageTakenMultiplier, 4);
        Assert.Equal("狂暴面具", Play.Player.GetCurrentMask().MaskName);
        Assert.Same(Resources.Load<Sprite>("Mask/MaskB_Icon"), BattleUI.Instance.maskImage.sprite);
    }

    [Fact]
    public void MaskAShootsAlongLastMoveOncePerCooldownAndSparesItsOwner()
    {
        TestSceneSetup setup = Play.Begin();
        // The prefab edit applies only to copies spawned after it, so both enemies start at 20
        // health.
        setup.enemyMeleePrefab.GetComponent<EnemyBase>().baseMaxHealth = 20;
        EnemyMelee enemy = Play.Spawn<EnemyMelee>(setup.enemyMeleePrefab, 4, 0);
        EnemyMelee behind = Play.Spawn<EnemyMelee>(setup.enemyMeleePrefab, 6, 0);
        Play.Frames(1, KeyCode.Alpha1);
        // One frame facing right makes shots travel along +x.
        Play.Frames(1, KeyCode.D);

        // Holding Space for 5 frames yields only one projectile, because the cooldown blocks
        // repeats.
        Play.Frames(5, KeyCode.Space);
        Assert.Equal(1, Shots());
        // By frame 20 the shot has killed the nearer enemy and been removed. The enemy behind
        // survives and the player takes no damage.
        Play.Frames(15, KeyCode.Space);
        Assert.Equal(0, Shots());
        Assert.True(enemy == null);
        Assert.False(behind == null);
        Assert.Equal(100f, Play.Player.stats.currentHealth);
        // A second shot appears by the 26th frame of holding Space.
        Play.Frames(6, KeyCode.Space);
        Assert.Equal(1, Shots());
    }

    [Fact]
    public void MaskBSlashesOnlyInsideItsArcWithKnockback()
    {
        TestSceneSetup setup = Play.Begin();
        Rigidbody2D ahead = Play.Spawn<Rigidbody2D>(setup.enemyMeleePrefab, 1.5f, 0);
        // Both enemies are 1.5 away, so only the angle decides which one is hit.
        Rigidbody2D above = Play.Spawn<Rigidbody2D>(setup.enemyMeleePrefab, 0, 1.5f);
        Play.Frames(1, KeyCode.Alpha2, KeyCode.D);

        Play.Frames(1, KeyCode.Space);
        // The enemy ahead is knocked along +x at speed 15; the one above is outside the arc and
        // stays still.
        Assert.Equal(15f, ahead.velocity.x, 3);
        Assert.Equal(Vector2.zero, above.velocity);
    }

    [Fact]
    public void MaskCHitsAllInRadiusAndReversesKeysForItsDuration()
    {
        TestSceneSetup setup = Play.Begin();
        PlayerController player = Play.Player;
        Rigidbody2D right = Play.Spawn<Rigidbody2D>(setup.enemyRangedPrefab, 2, 0);
        Rigidbody2D below = Play.Spawn<Rigidbody2D>(setup.enemyRangedPrefab, 0, -2);
        // Two enemies 2 away in different directions and one 6 away check that mask C hits by
        // radius, not direction.
        Rigidbody2D far = Play.Spawn<Rigidbody2D>(setup.enemyRangedPrefab, -6, 0);
        Play.Frames(1, KeyCode.Alpha3);

        Play.Frames(1, KeyCode.Space);
        // Knockback points away from the player at speed 20.
        Assert.Equal(20f, right.velocity.x, 3);
        Assert.Equal(-20f, below.velocity.y, 3);
        Assert.Equal(Vector2.zero, far.velocity);

        // While the reversal lasts, D moves the player left at speed 5.
        Play.Frames(1, KeyCode.D);
        Assert.Equal(-5f, player.rb.velocity.x, 3);
        // After 150 idle frames the reversal has expired.
        Play.Frames(150);
        Play.Frames(1, KeyCode.D);
        Assert.Equal(5f, player.rb.velocity.x, 3);
    }

    [Fact]
    public void UpgradeWithUPaysAndLevelsAndIsRefusedWhenShort()
    {
        Play.Begin();
        GameManager.Instance.playerGold = 150;
        Play.Frames(1, KeyCode.Alpha1);
        MaskA mask = (MaskA)Play.Player.GetCurrentMask();

        // With 150 gold, U raises mask A to level 2 for a cost of 100.
        Play.Frames(1, KeyCode.U);
        Assert.Equal(2, mask.level);
        Assert.Equal(50, GameManager.Instance.playerGold);

        // An empty frame releases U before the second press; at 50 gold that press is refused and
        // nothing changes.
        Play.Frames(1);
        Play.Frames(1, KeyCode.U);
        Assert.Equal(2, mask.level);
        Assert.Equal(50, GameManager.Instance.playerGold);
    }

    [Fact]
    public void SoulsFillPurseAndHudAndShowTipAtTarget()
    {
        TestSceneSetup setup = Play.Begin();
        GoldPickup pickup = setup.goldPrefab.GetComponent<GoldPickup>();
        // Fixing both bounds at 25 makes every pickup spawned afterwards worth exactly 25.
        pickup.minGold = pickup.maxGold = 25;
        Play.Spawn<GoldPickup>(setup.goldPrefab, -1.5f, -1.5f);
        Play.Spawn<GoldPickup>(setup.goldPrefab, -3, -3);

        // The pickups lie on the down-left diagonal: the nearer is reached within 15 frames, the
        // farther within 40.
        Play.Frames(15, KeyCode.S, KeyCode.A);
        Assert.Equal(25, GameManager.Instance.playerGold);
        Assert.Equal("灵魂:25", BattleUI.Instance.totalGold.text);
        Assert.False(BattleUI.Instance.panel.activeInHierarchy);

        // Reaching the 50 target updates GameManager and DataManger alike and opens the panel with
        // the success tip.
        Play.Frames(25, KeyCode.S, KeyCode.A);
        Assert.Equal(50, GameManager.Instance.playerGold);
        Assert.Equal(50, DataManger.Instance.goldSum);
        Assert.Equal("灵魂:50", BattleUI.Instance.totalGold.text);
        Assert.True(BattleUI.Instance.panel.activeInHierarchy);
        Assert.StartsWith("成功!", BattleUI.Instance.tip.text);
    }

    [Fact]
    public void EnemyChasesAtDifficultySpeedAndItsTouchHurtsThroughTheMultiplier()
    {
        Play.Begin();
        // At level 11 the expected chase speed is 6 and the expected touch damage is 10.5.
        GameManager.Instance.currentLevel = 11;
        Play.Frames(1, KeyCode.Alpha1);
        GameObject prefab = EngineLoop.Prefab("Enemy");
        prefab.tag = "Enemy";
        prefab.AddComponent<Rigidbody2D>();
        prefab.AddComponent<CircleCollider2D>();
        // A bare EnemyBase with default fields, so Play.Begin's prefab edits do not limit its
        // detection.
        prefab.AddComponent<EnemyBase>();
        Rigidbody2D enemy = Play.Spawn<Rigidbody2D>(prefab, 4, 0);

        Play.Frames(1);
        Assert.Equal(-6f, enemy.velocity.x, 3);
        Play.Frames(30);
        PlayerStats stats = Play.Player.stats;
        // One touch in 30 frames: 10.5 × 0.9 from mask A is 9.45, leaving 90.55.
        Assert.Equal(100 - 10.5f * 0.9f, stats.currentHealth, 3);
        Assert.Equal($"HP:{stats.currentHealth}", BattleUI.Instance.HP.text);
        Assert.Equal(stats.currentHealth, BattleUI.Instance.HpSlider.value);

        // Healing caps at 100, and Heal refreshes the HUD just as damage does.
        stats.Heal(50);
        Assert.Equal("HP:100", BattleUI.Instance.HP.text);
    }

    [Fact]
    public void MeleeChargesThroughPlayerAndStopsAtTheWall()
    {
        TestSceneSetup setup = Play.Begin();
        // A detection radius of 4 lets the enemy at x = 2 notice the player.
        setup.enemyMeleePrefab.GetComponent<EnemyBase>().detectionRadius = 4;
        Rigidbody2D melee = Play.Spawn<Rigidbody2D>(setup.enemyMeleePrefab, 2, 0);

        float leftmost = 0;
        for (int i = 0; i < 100; i++)
        {
            EngineLoop.Step();
            // 同一时间只有一次冲锋：冲锋途中速度不变
            if (i >= 30 && i < 90) Assert.Equal(-8f, melee.velocity.x, 3);
            leftmost = Mathf.Min(leftmost, melee.transform.position.x);
        }
        // The charge passes through the player at the origin and ends near the wall at about x =
        // -9, hurting the player on the way.
        Assert.InRange(leftmost, -9.5f, -8.5f);
        Assert.True(Play.Player.stats.currentHealth < 100);
    }

    [Fact]
    public void RangedEnemyShotHurtsPlayerButNotItsOwner()
    {
        TestSceneSetup setup = Play.Begin();
        setup.enemyRangedPrefab.GetComponent<EnemyBase>().detectionRadius = 6;
        // With only 10 health, any hit from its own shot would kill the shooter, so its survival
        // shows its shots spare it.
        setup.enemyRangedPrefab.GetComponent<EnemyBase>().baseMaxHealth = 10;
        EnemyRanged shooter = Play.Spawn<EnemyRanged>(setup.enemyRangedPrefab, 4, 0);

        // The first shot lands within 20 frames for 10 damage, and the next lands between frame 80
        // and frame 100.
        Play.Frames(20);
        Assert.Equal(90f, Play.Player.stats.currentHealth, 3);
        Assert.Equal(0, Shots());
        Assert.False(shooter == null);
        Play.Frames(60);
        Assert.Equal(90f, Play.Player.stats.currentHealth, 3);
        Play.Frames(20);
        Assert.Equal(80f, Play.Player.stats.currentHealth, 3);

        // 玩家离开后回到巡逻
        Play.Player.transform.position = new Vector3(-9, 0, 0);
        // With the player far out of range, after 60 frames the shooter moves down toward y = 0 at
        // speed 2.1.
        shooter.transform.position = new Vector3(4, 3, 0);
        Play.Frames(60);
        Assert.Equal(-2.1f, shooter.GetComponent<Rigidbody2D>().velocity.y, 3);
    }

    [Fact]
    public void KillDropsGoldAndOnlyAKillAfterTheTargetOpensThePortal()
    {
        TestSceneSetup setup = Play.Begin();
        EndgameTrigger portal = Object.FindObjectOfType<EndgameTrigger>();
        EnemyBase first = Play.Spawn<EnemyBase>(setup.enemyMeleePrefab, 0, -6);
        // Both enemies are far from the player, so nothing else damages them.
        EnemyBase second = Play.Spawn<EnemyBase>(setup.enemyMeleePrefab, 0, 6);
        Play.Frames(1);
        Assert.False(portal.Collider.enabled);

        first.TakeDamage(49);
        Assert.False(first == null);
        // The enemy dies at exactly 50 total damage and drops a pickup where it stood.
        first.TakeDamage(1);
        Assert.True(first == null);
        Assert.Contains(Physics2D.OverlapCircleAll(new Vector2(0, -6), 0.1f), c => c.GetComponent<GoldPickup>() != null);
        // A kill before the target is reached leaves the portal closed.
        Assert.False(portal.Collider.enabled);

        DataManger.Instance.Send(50);
        BattleUI.Instance.setOn();
        second.TakeDamage(50);
        // Once the total is 50, the next kill enables the portal collider and hides the panel
        // again.
        Assert.True(portal.Collider.enabled);
        Assert.False(BattleUI.Instance.panel.activeInHierarchy);
    }

    [Fact]
    public void ProjectileStopsAtWallAndExpiresAfterLifetime()
    {
        TestSceneSetup setup = Play.Begin();
        // Uses mask A's projectile prefab directly, without firing it.
        GameObject bullet = setup.playerPrefab.GetComponent<MaskA>().projectilePrefab;
        Projectile toWall = Play.Spawn<Projectile>(bullet, 7, -5);
        Projectile idle = Play.Spawn<Projectile>(bullet, 0, -5);
        toWall.Initialize(Vector2.right, 1, 10);
        idle.Initialize(Vector2.right, 1, 0);

        // toWall heads right from x = 7 and is gone at the wall within 15 frames. idle, given 0 as
        // its third argument, stays until somewhere between frame 95 and frame 105.
        Play.Frames(15);
        Assert.True(toWall == null);
        Play.Frames(80);
        Assert.False(idle == null);
        Play.Frames(10);
        Assert.True(idle == null);
    }
}
