using System;
using System.IO;
using System.Linq;
using Audio;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using AudioType = Audio.AudioType;
using Object = UnityEngine.Object;

public class HallTests
{
    public HallTests()
    {
        EngineLoop.Reset();
    }

    static T Add<T>(string name) where T : Component => new GameObject(name).AddComponent<T>();

    static UpgradePanel Panel()
    {
        UpgradePanel panel = Add<UpgradePanel>("UpgradePanel");
        panel.totalGold = panel.gameObject.AddComponent<TMP_Text>();
        panel.closeBtn = Add<Button>("Close");
        panel.upgradeBtn1 = Add<Button>("1");
        panel.upgradeBtn2 = Add<Button>("2");
        panel.upgradeBtn3 = Add<Button>("3");
        panel.content1 = new GameObject("Content1");
        panel.content2 = new GameObject("Content2");
        panel.content3 = new GameObject("Content3");
        return panel;
    }

    [Fact]
    public void PortalKeyInsideLeadsToTheHallAndDoesNothingOutside()
    {
        Play.Begin();
        InteractiveObject portal = Object.FindObjectOfType<InteractiveObject>();
        DataManger.Instance.Send(50);
        Object.FindObjectOfType<EnemyMelee>().TakeDamage(100);

        Play.Frames(1, KeyCode.E);
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);

        Play.Player.transform.position = portal.transform.position;
        Play.Frames(1);
        Play.Frames(1, KeyCode.E);
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);

        SceneManager.LoadScene(1);
        Play.Player.transform.position = Vector3.zero;
        Play.Frames(1);
        Play.Frames(1, KeyCode.E);
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void MainMenuButtonsStartQuitAndOpenUpgradePanel()
    {
        MainMenu menu = Add<MainMenu>("MainMenu");
        menu.startBtn = Add<Button>("Start");
        menu.quitBtn = Add<Button>("Quit");
        menu.upgradeBtn = Add<Button>("Upgrade");
        menu.upgradePanel = Panel().gameObject;
        menu.upgradePanel.SetActive(false);
        EngineLoop.Step();

        menu.startBtn.onClick.Invoke();
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        menu.quitBtn.onClick.Invoke();
        Assert.True(Application.quitRequested);
        menu.upgradeBtn.onClick.Invoke();
        Assert.True(menu.upgradePanel.activeInHierarchy);
    }

    [Fact]
    public void UpgradePanelShowsSoulsAndOneContentAtATimeAndCloses()
    {
        DataManger.Instance.goldSum = 30;
        UpgradePanel panel = Panel();
        EngineLoop.Step();
        Assert.Equal("灵魂:30", panel.totalGold.text);
        bool[] Shown() => new[] { panel.content1, panel.content2, panel.content3 }.Select(c => c.activeInHierarchy).ToArray();

        panel.upgradeBtn2.onClick.Invoke();
        Assert.Equal(new[] { false, true, false }, Shown());
        panel.upgradeBtn3.onClick.Invoke();
        Assert.Equal(new[] { false, false, true }, Shown());
        panel.closeBtn.onClick.Invoke();
        Assert.False(panel.gameObject.activeInHierarchy);
    }

    [Fact]
    public void CameraCatchesUpWithTargetPlusOffset()
    {
        CameraFollow follow = Add<CameraFollow>("Camera");
        follow.target = new GameObject("Target").transform;
        follow.offset = new Vector3(0, 0, -10);
        follow.target.position = new Vector3(6, 0, 0);

        Play.Frames(15);
        float halfway = follow.transform.position.x;
        Assert.InRange(halfway, 1f, 5f);
        Play.Frames(60);
        Assert.Equal(6f, follow.transform.position.x, 1);
        Assert.Equal(-10f, follow.transform.position.z, 1);

        follow.target = null;
        Play.Frames(1);
        Assert.Equal(6f, follow.transform.position.x, 1);
    }

    [Fact]
    public void RoomFillsSpawnPointsByTypeAndChanceAndOpensDoors()
    {
        GameObject enemy = EngineLoop.Prefab("Enemy");
        enemy.tag = "Enemy";
        enemy.AddComponent<CircleCollider2D>();
        GameObject gold = EngineLoop.Prefab("Gold");
        gold.tag = "Gold";
        gold.AddComponent<CircleCollider2D>();
        RoomObject certain = Room(0, 1, 1), goldOnly = Room(10, 0, 1);
        EngineLoop.Step();

        string Tag(float x, float y) => Physics2D.OverlapCircleAll(new Vector2(x, y), 0.1f).Select(c => c.gameObject.tag).DefaultIfEmpty("none").First();
        Assert.Equal(new[] { "Enemy", "Gold", "Enemy" }, new[] { Tag(0, 0), Tag(0, 3), Tag(0, 6) });
        Assert.Equal(new[] { "none", "Gold", "Gold" }, new[] { Tag(10, 0), Tag(10, 3), Tag(10, 6) });

        certain.doors = Enumerable.Range(0, 4).Select(i => new GameObject("Door")).ToList();
        certain.UpdateDoor(new Vector2(1, 1));
        Vector2[] sides = { Vector2.up, Vector2.left, Vector2.down, Vector2.right };
        for (int i = 0; i < 4; i++)
        {
            Assert.Equal(Enumerable.Range(0, 4).Select(d => d >= i), certain.doors.Select(d => d.activeInHierarchy));
            certain.UpdateDoor(sides[i]);
        }
        Assert.DoesNotContain(certain.doors, d => d.activeInHierarchy);

        RoomObject Room(float x, float enemyChance, float goldChance)
        {
            RoomObject room = Add<RoomObject>("Room");
            room.transform.position = new Vector3(x, 0, 0);
            room.enemyPrefabs = new[] { enemy };
            room.goldPrefabs = new[] { gold };
            room.enemySpawnChance = enemyChance;
            room.goldSpawnChance = goldChance;
            foreach (SpawnPoint.SpawnType type in Enum.GetValues<SpawnPoint.SpawnType>())
            {
                SpawnPoint point = Add<SpawnPoint>("Point");
                point.type = type;
                point.transform.SetParent(room.transform);
                point.transform.position = new Vector3(x, 3 * (int)type, 0);
            }
            return room;
        }
    }

    [Fact]
    public void AudioManagerMakesSourcesAtStartAndPlaysByName()
    {
        GameObject holder = new GameObject("Audio");
        holder.SetActive(false);
        AudioManager audio = holder.AddComponent<AudioManager>();
        AudioSource placed = holder.AddComponent<AudioSource>();
        AudioClip clip = new AudioClip();
        audio.AudioTypes = new[]
        {
            new AudioType { Name = "bgm", Clip = clip, Loop = true, Volume = 0.5f, Pitch = 2f },
            new AudioType { Name = "hit", Source = placed, Volume = 1f, Pitch = 1f },
        };
        holder.SetActive(true);
        EngineLoop.Step();

        AudioSource bgm = audio.AudioTypes[0].Source;
        Assert.NotSame(placed, bgm);
        Assert.Same(clip, bgm.clip);
        Assert.True(bgm.loop);
        Assert.Equal((0.5f, 2f), (bgm.volume, bgm.pitch));
        Assert.Same(placed, audio.AudioTypes[1].Source);

        audio.Play("bgm");
        Assert.True(bgm.isPlaying);
        audio.Stop("bgm");
        Assert.False(bgm.isPlaying);

        TextWriter console = Console.Out;
        var log = new StringWriter();
        Console.SetOut(log);
        audio.Play("missing");
        Console.SetOut(console);
        Assert.Contains("Audio type not found", log.ToString());
    }

    [Fact]
    public void GameManagerDifficultyLevelsAndPurse()
    {
        GameManager manager = Add<GameManager>("GameManager");
        Assert.Same(manager, GameManager.Instance);
        Assert.Equal(1f, manager.DifficultyMultiplier, 4);
        for (int i = 0; i < 4; i++) manager.StartNextLevel();
        Assert.Equal(5, manager.currentLevel);
        Assert.Equal(1.4f, manager.DifficultyMultiplier, 4);

        manager.AddGold(30);
        Assert.False(manager.SpendGold(31));
        Assert.Equal(30, manager.playerGold);
        Assert.True(manager.SpendGold(30));
        Assert.Equal(0, manager.playerGold);
    }
}
