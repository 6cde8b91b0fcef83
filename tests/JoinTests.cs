/*
 * Integration tests that tie the gold total, the HUD and the arena start together by stepping
 * EngineLoop. They share global scene state and singletons, so parallel runs are turned off for
 * the assembly.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JoinTests
{
    public JoinTests()
    {
        // Every test starts from an empty engine, so singletons and objects from earlier tests
        // cannot leak in.
        EngineLoop.Reset();
    }

    [Fact]
    public void SoulTotalSentThroughDataMangerReachesGoldSumAndHud()
    {
        BattleUI ui = new GameObject("HUD").AddComponent<BattleUI>();
        ui.totalGold = ui.gameObject.AddComponent<TMP_Text>();

        // Send takes a total, not an increment. Starting from 0 after the reset, goldSum + 12
        // gives 12, and the HUD label follows.
        DataManger.Instance.Send(DataManger.Instance.goldSum + 12);

        Assert.Equal(12, DataManger.Instance.goldSum);
        Assert.Equal("灵魂:12", ui.totalGold.text);
    }

    [Fact]
    public void InstanceFindsSceneObjectElsePrefabElseNewObject()
    {
        // First case: with nothing in the scene and no prefab registered, Instance creates a new
        // object named DataManger, which FindObjectOfType then returns.
        Assert.Equal("DataManger", DataManger.Instance.name);
        Assert.Same(DataManger.Instance, Object.FindObjectOfType<DataManger>());

        EngineLoop.Reset();
        GameObject prefab = EngineLoop.Prefab("Prefab");
        prefab.AddComponent<DataManger>().goldSum = 7;
        // Second case: the prefab registered at Prefabs/DataManger is instantiated. The result
        // carries the prefab's goldSum of 7 but is a different component from the prefab's own.
        Resources.Add("Prefabs/DataManger", prefab);
        Assert.Equal(7, DataManger.Instance.goldSum);
        Assert.NotSame(prefab.GetComponent<DataManger>(), DataManger.Instance);

        EngineLoop.Reset();
        // Third case: a component already in the scene is returned as it is.
        DataManger placed = new GameObject("Placed").AddComponent<DataManger>();
        Assert.Same(placed, DataManger.Instance);
    }

    [Fact]
    public void ArenaStartBuildsLevelAndHud()
    {
        Host.Arena();
        EngineLoop.Step();

        Assert.NotNull(GameManager.Instance);
        Assert.NotNull(Object.FindObjectOfType<PlayerController>());
        Assert.NotNull(Object.FindObjectOfType<EnemyMelee>());
        Assert.NotNull(Object.FindObjectOfType<EnemyRanged>());
        Assert.NotNull(Object.FindObjectOfType<GoldPickup>());
        // Counts colliders within 10 of the origin that have both the Wall tag and the Wall layer;
        // the arena must build exactly four.
        Assert.Equal(4, Physics2D.OverlapCircleAll(Vector2.zero, 10).Count(c => c.CompareTag("Wall") && c.gameObject.layer == LayerMask.NameToLayer("Wall")));
        Assert.Equal("目标:50灵魂", BattleUI.Instance.targetGold.text);
        Assert.Equal("HP:100", BattleUI.Instance.HP.text);
        Assert.Equal(100, BattleUI.Instance.HpSlider.value);
    }
}
