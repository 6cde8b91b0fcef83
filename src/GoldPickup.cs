/*
 * On player contact, adds a random amount to both gold counters, removes the pickup and shows the
 * goal panel once the target is met.
 */
using UnityEngine;

[RequireComponent(typeof(Collider2D))]
public class GoldPickup : MonoBehaviour
{
    public int minGold = 5;
    public int maxGold = 15;

    void OnTriggerEnter2D(Collider2D other)
    {
        if (!other.CompareTag("Player")) return;
        // The int Random.Range excludes its max, so the +1 makes maxGold reachable: 5 to 15 with
        // the defaults.
        int gold = Random.Range(minGold, maxGold + 1);
        GameManager.Instance.AddGold(gold);
        DataManger.Instance.Send(DataManger.Instance.goldSum + gold);
        Destroy(gameObject);
        // 达成目标时显示成功提示
        if (BattleUI.Instance.isComplete())
            BattleUI.Instance.setOn();
    }
}
