/*
 * Builds a test arena on Start. It spawns the game manager, the player, one melee and one ranged
 * enemy and a gold pickup around this object, then encloses them with four walls.
 */
using UnityEngine;

public class TestSceneSetup : MonoBehaviour
{
    [Header("测试资源引用")]
    public GameObject playerPrefab;
    public GameObject enemyMeleePrefab;
    public GameObject enemyRangedPrefab;
    public GameObject goldPrefab;
    public GameObject gameManagerPrefab;

    [Header("环境设置")]
    public Sprite wallSprite;     // 白色方块即可
    public float arenaSize = 20f; // 测试场地大小

    void Start()
    {
        Vector3 center = transform.position;
        Instantiate(gameManagerPrefab);
        Instantiate(playerPrefab, center, Quaternion.identity);
        Instantiate(enemyMeleePrefab, center + new Vector3(5, 5, 0), Quaternion.identity);
        Instantiate(enemyRangedPrefab, center + new Vector3(-5, 5, 0), Quaternion.identity);
        Instantiate(goldPrefab, center + new Vector3(3, -3, 0), Quaternion.identity);

        // 四面墙围成场地
        float half = arenaSize / 2;
        foreach (Vector2 side in new[] { Vector2.up, Vector2.down, Vector2.left, Vector2.right })
        {
            GameObject wall = new GameObject("Wall");
            // Both the tag and the layer matter: projectiles check the Wall tag, and melee charges
            // raycast on the Wall layer.
            wall.tag = "Wall";
            wall.layer = LayerMask.NameToLayer("Wall");
            wall.transform.position = center + (Vector3)(side * half);
            wall.AddComponent<SpriteRenderer>().sprite = wallSprite;
            // With arenaSize 20, the top wall sits 10 up and is 20 × 1, while the left wall sits
            // 10 left and is 1 × 20.
            wall.AddComponent<BoxCollider2D>().size = side.x == 0 ? new Vector2(arenaSize, 1) : new Vector2(1, arenaSize);
        }
    }
}
