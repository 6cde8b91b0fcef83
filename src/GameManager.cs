/*
 * Holds the run's level, difficulty multiplier, soul target and a spendable gold purse, reached
 * through a static Instance that is set in Awake.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
    public static GameManager Instance { get; private set; }

    [Header("游戏设置")]
    public int currentLevel = 1;
    /// <summary>
    /// Level 1 gives 1.0 and level 4 gives 1.3.
    /// </summary>
    public float DifficultyMultiplier => 1.0f + (currentLevel - 1) * 0.1f; // 每层难度增加10%
    /// <summary>
    /// Kept apart from DataManger.goldSum: pickups add to both, and mask upgrades spend from this
    /// one.
    /// </summary>
    public int playerGold = 0;
    public int targetGold = 50;

    // 游戏状态
    public enum GameState { Preparation, InLevel, GameOver }
    public GameState CurrentState => new GameState();

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        // 显示关卡目标
        BattleUI.Instance.SetTargetGold(targetGold);
    }

    public void EnterPreparationRoom()
    {
        // 回到大厅
        SceneManager.LoadScene(0);
    }

    public void StartNextLevel()
    {
        currentLevel++;
    }

    public void AddGold(int amount)
    {
        playerGold += amount;
    }

    public bool SpendGold(int amount)
    {
        // When the amount is short, gold is left untouched and false is returned.
        if(playerGold >= amount)
        {
            playerGold -= amount;
            return true;
        }
        return false;
    }
}
