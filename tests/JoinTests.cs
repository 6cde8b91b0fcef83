using TMPro;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JoinTests
{
    public JoinTests()
    {
        EngineLoop.Reset();
    }

    [Fact]
    public void SoulTotalSentThroughDataMangerReachesGoldSumAndHud()
    {
        BattleUI ui = new GameObject("HUD").AddComponent<BattleUI>();
        ui.totalGold = ui.gameObject.AddComponent<TMP_Text>();

        DataManger.Instance.Send(DataManger.Instance.goldSum + 12);

        Assert.Equal(12, DataManger.Instance.goldSum);
        Assert.Equal("灵魂:12", ui.totalGold.text);
    }

    [Fact]
    public void InstanceFindsSceneObjectElsePrefabElseNewObject()
    {
        Assert.Equal("DataManger", DataManger.Instance.name);
        Assert.Same(DataManger.Instance, Object.FindObjectOfType<DataManger>());

        EngineLoop.Reset();
        GameObject prefab = EngineLoop.Prefab("Prefab");
        prefab.AddComponent<DataManger>().goldSum = 7;
        Resources.Add("Prefabs/DataManger", prefab);
        Assert.Equal(7, DataManger.Instance.goldSum);
        Assert.NotSame(prefab.GetComponent<DataManger>(), DataManger.Instance);

        EngineLoop.Reset();
        DataManger placed = new GameObject("Placed").AddComponent<DataManger>();
        Assert.Same(placed, DataManger.Instance);
    }
}
