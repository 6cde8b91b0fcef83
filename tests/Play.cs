/*
 * Helpers for the player tests. Begin builds the arena, Spawn places copies of prefabs, and Frames
 * holds keys while stepping the loop.
 */
using UnityEngine;

// 测试辅助：开局、生成、按键运行若干帧
static class Play
{
    public static PlayerController Player => Object.FindObjectOfType<PlayerController>();

    // 关卡开局，敌人原地不动，运行一帧
    public static TestSceneSetup Begin()
    {
        TestSceneSetup setup = Host.Arena();
        // The prefabs are edited before the first step, so every enemy made from them has zero
        // detection and patrol radius and a long patrol wait. This includes enemies the tests
        // spawn later.
        foreach (GameObject prefab in new[] { setup.enemyMeleePrefab, setup.enemyRangedPrefab })
        {
            EnemyBase enemy = prefab.GetComponent<EnemyBase>();
            enemy.detectionRadius = 0;
            enemy.patrolRadius = 0;
            enemy.patrolWaitTime = 1000;
        }
        EngineLoop.Step();
        return setup;
    }

    public static T Spawn<T>(GameObject prefab, float x, float y)
    {
        return Object.Instantiate(prefab, new Vector3(x, y, 0), Quaternion.identity).GetComponent<T>();
    }

    public static void Frames(int count, params KeyCode[] keys)
    {
        // Input is set once for the whole run, so the same keys stay down on every frame; a call
        // with no keys is how the tests release input.
        Input.Hold(keys);
        for (int i = 0; i < count; i++) EngineLoop.Step();
    }
}
