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
}
