// 宿主：替 Unity 做引擎的事——造出工程里的资源（预制体、空白精灵），摆好场景，按标准输入的按键逐帧运行
using System;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Host
{
    public static void Main()
    {
        Arena();
        // 每行输入：按住的键（KeyCode 名，空格分隔），持续半秒
        for (string line; (line = Console.ReadLine()) != null;)
        {
            Input.Hold(line.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(Enum.Parse<KeyCode>).ToArray());
            for (int i = 0; i < 25; i++) EngineLoop.Step();
            PlayerController player = Object.FindObjectOfType<PlayerController>();
            BattleUI ui = BattleUI.Instance;
            Console.WriteLine($"{Time.time:0.00}s 玩家{(Vector2)player.transform.position} {ui.HP.text} {ui.totalGold.text} {ui.targetGold.text} 面具:{player.GetCurrentMask()?.MaskName ?? "无"}");
        }
    }

    // 关卡场景：资源、HUD 与 TestSceneSetup
    public static TestSceneSetup Arena()
    {
        EngineLoop.Reset();
        SceneManager.LoadScene(1);
        foreach (char mask in "ABC") Resources.Add($"Mask/Mask{mask}_Icon", new Sprite());

        GameObject gold = Body("Gold", "Untagged");
        gold.AddComponent<GoldPickup>();
        Resources.Add("Prefabs/Gold", gold);

        GameObject player = Body("Player", "Player");
        PlayerStats stats = player.AddComponent<PlayerStats>();
        PlayerController controller = player.AddComponent<PlayerController>();
        stats.controller = controller;
        controller.maskSpriteRenderer = player.AddComponent<SpriteRenderer>();
        MaskA maskA = player.AddComponent<MaskA>();
        MaskB maskB = player.AddComponent<MaskB>();
        MaskC maskC = player.AddComponent<MaskC>();
        maskA.projectilePrefab = Bullet("Player");
        (maskA.maskSprite, maskB.maskSprite, maskC.maskSprite) = (new Sprite(), new Sprite(), new Sprite());
        controller.availableMaskComponents = new MonoBehaviour[] { maskA, maskB, maskC };

        GameObject melee = Body("EnemyMelee", "Enemy");
        melee.AddComponent<EnemyMelee>().animator = melee.AddComponent<Animator>();
        GameObject ranged = Body("EnemyRanged", "Enemy");
        EnemyRanged shooter = ranged.AddComponent<EnemyRanged>();
        shooter.animator = ranged.AddComponent<Animator>();
        shooter.projectilePrefab = Bullet("Enemy");

        GameObject gameManager = EngineLoop.Prefab("GameManager");
        gameManager.AddComponent<GameManager>();

        // HUD
        BattleUI ui = new GameObject("BattleUI").AddComponent<BattleUI>();
        ui.targetGold = Text(ui.gameObject, "");
        ui.totalGold = Text(ui.gameObject, "灵魂:0");
        ui.HP = Text(ui.gameObject, "");
        ui.HpSlider = ui.gameObject.AddComponent<Slider>();
        ui.maskImage = ui.gameObject.AddComponent<Image>();
        ui.panel = new GameObject("Panel");
        ui.panel.transform.SetParent(ui.transform);
        ui.tip = Text(ui.panel, "");
        ui.panel.SetActive(false);

        // 右侧传送门
        GameObject portal = new GameObject("Portal");
        portal.transform.position = new Vector3(8, 0, 0);
        portal.AddComponent<EndgameTrigger>().Collider = portal.AddComponent<BoxCollider2D>();
        InteractiveObject door = portal.AddComponent<InteractiveObject>();
        door.onInteract = new UnityEvent();
        door.onInteract.AddListener(() => GameManager.Instance.EnterPreparationRoom());

        TestSceneSetup setup = new GameObject("TestSceneSetup").AddComponent<TestSceneSetup>();
        setup.playerPrefab = player;
        setup.enemyMeleePrefab = melee;
        setup.enemyRangedPrefab = ranged;
        setup.goldPrefab = gold;
        setup.gameManagerPrefab = gameManager;
        setup.wallSprite = new Sprite();
        return setup;
    }

    static GameObject Body(string name, string tag)
    {
        GameObject body = EngineLoop.Prefab(name);
        body.tag = tag;
        body.AddComponent<Rigidbody2D>();
        body.AddComponent<CircleCollider2D>();
        return body;
    }

    static GameObject Bullet(string ownerTag)
    {
        GameObject bullet = Body("Projectile", "Untagged");
        bullet.AddComponent<Projectile>().ownerTag = ownerTag;
        return bullet;
    }

    static TMP_Text Text(GameObject holder, string text)
    {
        TMP_Text label = holder.AddComponent<TMP_Text>();
        label.text = text;
        return label;
    }
}
