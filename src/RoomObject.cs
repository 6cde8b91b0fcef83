/*
 * Room that fills its child spawn points with enemies or gold on Start, and opens one of its four
 * doors by direction.
 */
using System.Collections.Generic;
using UnityEngine;

public class RoomObject : MonoBehaviour
{

    [Header("门 (顺序: 上, 左, 下, 右)")]
    public List<GameObject> doors;

    [Header("生成配置")]
    public GameObject[] enemyPrefabs; // 敌人Prefab列表
    public GameObject[] goldPrefabs; // 金币Prefab列表

    [Header("生成概率 (0-1)")]
    [Range(0, 1)] public float enemySpawnChance = 0.5f; // 生成敌人的概率
    [Range(0, 1)] public float goldSpawnChance = 0.7f; // 生成金币的概率

    void Start()
    {
        // With the defaults, an Any point yields an enemy 50% of the time, gold 0.5 × 0.7 = 35%
        // and nothing 15%. Enemy points never get gold, and Gold points get gold 70% of the time.
        foreach (SpawnPoint point in GetComponentsInChildren<SpawnPoint>())
        {
            // 敌人优先，Any 没生成敌人时再按概率生成金币
            if (point.type != SpawnPoint.SpawnType.Gold && Random.value < enemySpawnChance)
                Spawn(enemyPrefabs, point);
            else if (point.type != SpawnPoint.SpawnType.Enemy && Random.value < goldSpawnChance)
                Spawn(goldPrefabs, point);
        }
    }

    void Spawn(GameObject[] prefabs, SpawnPoint point)
    {
        // The int overload of Random.Range excludes its max, so every index can be picked.
        Instantiate(prefabs[Random.Range(0, prefabs.Length)], point.transform.position, Quaternion.identity);
    }

    // 更新门状态
    public void UpdateDoor (Vector2 dir)
    {
        // Only the four unit directions match; any other vector leaves the doors unchanged.
        if (dir == Vector2.up)
            doors[0].SetActive(false);
        else if (dir == Vector2.left)
            doors[1].SetActive(false);
        else if (dir == Vector2.down)
            doors[2].SetActive(false);
        else if (dir == Vector2.right)
            doors[3].SetActive(false);
    }

}
