/*
 * Keeps the exit portal's collider off from Start. EnemyBase.Die calls Open on every kill, and
 * Open enables the collider only once BattleUI reports the goal met.
 */
using UnityEngine;

public class EndgameTrigger : MonoBehaviour
{
    public Collider2D Collider; // 右侧传送门

    void Start()
    {
        Collider.enabled = false;
    }

    // 达成目标时开启传送门并关闭提示面板
    public void Open()
    {
        if (!BattleUI.Instance.isComplete()) return;
        Collider.enabled = true;
        BattleUI.Instance.setOff();
    }
}
