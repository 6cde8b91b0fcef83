/*
 * Keeps the soul total. The int handler registered on wake stores each value it receives and shows
 * it on the HUD.
 */
using UnityEngine;

public partial class DataManger : MonoSingleton<DataManger>
{
    public int goldSum = 0;

    protected override void OnStart()
    {
        base.OnStart();
        Register<int>(value =>
        {
            goldSum = value;
            BattleUI.Instance.AddTotalGold(value);
        });
    }
}
