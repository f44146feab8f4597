using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in keeps its scene and time in static state.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Records which of these messages reach its object, so a test can check what a controller sent.
/// </summary>
public class Probe : MonoBehaviour
{
    public List<string> got = new();
    void Fire() => got.Add("Fire");
    void Reload() => got.Add("Reload");
    void FullHP() => got.Add("FullHP");
    void Attack() => got.Add("Attack");
}

public class GameTests
{
    readonly StringWriter output = new StringWriter();

    /// <summary>
    /// Prefabs are registered again per test, printed output is captured for asserts, and the time
    /// scale is reset because Pause, Finish and Lose leave the static value at 0.
    /// </summary>
    public GameTests()
    {
        Host.Setup();
        Console.SetOut(output);
        Time.timeScale = 1;
    }

    static GameObject Find(string name) => Application.objects.First(o => o.name == name);
    static T Get<T>(string name) => Find(name).GetComponent<T>();
    static bool Shown(params string[] names) => names.All(n => Find(n).activeSelf);
    /// <summary>
    /// Prefabs are kept out of the scene, so this counts only spawned clones.
    /// </summary>
    static GameObject[] Zombies() => Application.objects.Where(o => o.GetComponent<ZombieMovement>()).ToArray();
    /// <summary>
    /// Tweens and frame steps do not land exactly, so positions match within 0.01. The actual value
    /// is printed on failure.
    /// </summary>
    static void Near(Vector3 expected, Vector3 actual) => Assert.True(Vector3.Distance(expected, actual) < 0.01f, actual.ToString());

    static GameObject Game()
    {
        // 0.1 s is 3 frames, enough for every behaviour's Start to run before the test sends
        // messages.
        Application.LoadLevel("Game");
        Application.Run(0.1f);
        return Find("GameController");
    }

    [Fact]
    public void MenuLoadsTheGameAndSetLevelLogsTheLevel()
    {
        Application.LoadLevel("Menu");
        Find("SubMenuController").BroadcastMessage("SetLevel", "3");
        Find("MenuController").BroadcastMessage("Game");
        // Setting the level must print exactly "3", and loading the game must print nothing more.
        Assert.Equal("3", output.ToString().Trim());
        Assert.True(Find("GameController"));
    }

    [Fact]
    public void FireRepeatsWhileHeldAndReloadReachesTheTarget()
    {
        var game = Game();
        var probe = Find("Weapon").AddComponent<Probe>();
        game.BroadcastMessage("ClickDown");
        Application.Run(0.5f);
        game.BroadcastMessage("ClickUp");
        Application.Run(0.5f);
        game.BroadcastMessage("Reload");
        // 0.5 s held is 15 frames, one Fire each. Nothing fires after ClickUp.
        Assert.Equal(Enumerable.Repeat("Fire", 15).Append("Reload"), probe.got);
    }

    [Fact]
    public void PauseStopsTimeWithThePanelAndAnAdThenResumes()
    {
        var game = Game();
        game.BroadcastMessage("Pause");
        Assert.True(Time.timeScale == 0 && Get<Text>("PauseText").enabled && !Shown("PauseButton"));
        Assert.True(Shown("PanelPause", "ReplayButton", "MenuButton", "BackButton"));
        Assert.Contains("Ad: defaultZone", output.ToString());
        game.BroadcastMessage("Pause");
        Assert.True(Time.timeScale == 1 && !Get<Text>("PauseText").enabled && Shown("PauseButton"));
        Assert.False(Shown("PanelPause") || Shown("ReplayButton") || Shown("MenuButton") || Shown("BackButton"));
    }

    [Fact]
    public void FinishAndLoseShowTheirTextAndButtonsAndStopTime()
    {
        Game().BroadcastMessage("Finish");
        Assert.True(Time.timeScale == 0 && Get<Text>("YouWinText").enabled && Shown("ReplayButton", "MenuButton"));
        Assert.DoesNotContain("Ad:", output.ToString());
        // Game() does not reset the time scale that Finish left at 0.
        Time.timeScale = 1;
        Game().BroadcastMessage("Lose");
        Assert.True(Time.timeScale == 0 && Get<Text>("YouLoseText").enabled && Shown("PanelPause", "ReplayButton", "MenuButton"));
        Assert.Contains("Ad: defaultZone", output.ToString());
    }

    [Fact]
    public void MenuAndReplaySetTimeBackAndLoadTheirScene()
    {
        Game().BroadcastMessage("Finish");
        Find("GameController").BroadcastMessage("Replay");
        Assert.True(Time.timeScale == 1 && !Get<Text>("YouWinText").enabled);
        Game().BroadcastMessage("Pause");
        Find("GameController").BroadcastMessage("Menu");
        Assert.True(Time.timeScale == 1 && Find("MenuController"));
    }

    [Fact]
    public void RewardedVideoShowsPausesAndRefillsThePlayer()
    {
        var game = Game();
        var probe = Find("Player").AddComponent<Probe>();
        game.BroadcastMessage("ShowRVideo");
        Assert.Contains("Ad: rewardedVideoZone", output.ToString());
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(new[] { "FullHP" }, probe.got);
    }

    [Fact]
    public void HealthBelow70ShowsTheShadowAndAbove70ResetsTheIcon()
    {
        Game();
        Find("HP").BroadcastMessage("GetHP", "45");
        Application.Run(0.1f);
        // 45 health shows as a bar value of 0.45, compared to three decimals.
        Assert.Equal(0.45f, Get<Slider>("HPBar").value, 3);
        Assert.True(Get<Image>("HPShadow").enabled);
        Find("LiveIcon").transform.localScale = new Vector3(2, 2, 2);
        Find("HP").BroadcastMessage("GetHP", "80");
        Application.Run(0.1f);
        Assert.False(Get<Image>("HPShadow").enabled);
        Assert.Equal(Vector3.one, Find("LiveIcon").transform.localScale);
    }

    [Fact]
    public void AmmoInfoShowsOnTheLabel()
    {
        Game();
        Find("AmmoLabel").BroadcastMessage("AmmoInfo", "12/30");
        Application.Run(0.1f);
        Assert.Equal("Ammo: 12/30", Get<Text>("AmmoLabel").text);
    }

    [Fact]
    public void WaveBannerShowsThreeScaledSecondsAndKillsStartTheNextWave()
    {
        var game = Game();
        var banner = Get<Text>("WaveLabelShadow");
        // While paused the time scale is 0, so these 5 seconds advance no game time.
        game.BroadcastMessage("Pause");
        Application.Run(5);
        game.BroadcastMessage("Pause");
        // 0.1 s from Game() plus 2.8 s is 2.9 scaled seconds, so the 3-second banner is still on.
        // The next 0.2 s ends it.
        Application.Run(2.8f);
        Assert.True(banner.enabled && banner.text == "Wave 1" && Get<Text>("WaveInfo").text == "0/5");
        Application.Run(0.2f);
        Assert.False(banner.enabled);
        // Wave 1 needs 5 kills. Wave 2 then asks for 10.
        for (int i = 0; i < 5; i++) Find("SpawnController").BroadcastMessage("ZombieKilled");
        Application.Run(0.1f);
        Assert.True(banner.enabled && banner.text == "Wave 2" && Get<Text>("WaveInfo").text == "0/10");
    }

    [Fact]
    public void SpawnPointsSeenSpawnEveryThreeSecondsUpToTheWaveCount()
    {
        Game();
        // 2.9 s in, just before the first 3-second spawn. After 3.1 s each of the two points has
        // spawned once.
        Application.Run(2.8f);
        Assert.Empty(Zombies());
        Application.Run(0.2f);
        Assert.Equal(2, Zombies().Length);
        Assert.All(Zombies(), z => Assert.Matches(@"^Zombie_(strong|fat|regular)\(Clone\)$", z.name));
        Application.Run(2.8f);
        Assert.Equal(2, Zombies().Length);
        // The count stops at wave 1's 5 however long spawning goes on.
        Application.Run(20);
        Assert.Equal(5, Zombies().Length);
    }

    [Fact]
    public void ZombieChasesIsStunnedAttacksAndLeavesItsDeadBody()
    {
        Game();
        Application.Run(3.1f);
        var zombie = Zombies()[0];
        var at = zombie.transform.position;
        var probe = zombie.AddComponent<Probe>();
        zombie.BroadcastMessage("GetDamage");
        // The stun keeps the zombie in place for 0.7 s. By 0.9 s it is moving toward the player at
        // the origin.
        Application.Run(0.7f);
        Near(at, zombie.transform.position);
        Application.Run(0.2f);
        Assert.True(zombie.transform.position.magnitude < at.magnitude);
        Application.Run(3);
        Assert.True(zombie.transform.position.magnitude < 1.5f);
        Assert.Equal("attack1", zombie.GetComponent<Animation>().playing);
        Assert.Single(probe.got);
        zombie.BroadcastMessage("PrepareForDie");
        // Dying swaps the live clone for a dead-body clone of the same name, which has no
        // ZombieMovement.
        Assert.Single(Application.objects, o => o.name == zombie.name && !o.GetComponent<ZombieMovement>());
    }

    [Fact]
    public void EnemyHealthStartsAt100AndTakeDamageLowersIt()
    {
        Game();
        Application.Run(3.1f);
        var enemy = Zombies()[0].GetComponent<MyEnemy>();
        Assert.Equal(100, enemy.Health);
        enemy.BroadcastMessage("TakeDamage", "30");
        Assert.Equal(70, enemy.Health);
    }

    [Fact]
    public void BasicsMovesItsCubeInOneSecond()
    {
        Application.LoadLevel("Tweens");
        Application.Run(1);
        Near(new Vector3(2, 2, 2), Find("BasicsCube").transform.position);
    }

    [Fact]
    public void SequenceMovesTurnsScalesThenYoyosBack()
    {
        Application.LoadLevel("Tweens");
        var cube = Find("SequencesCube").transform;
        Application.Run(1);
        Assert.Equal(2, cube.position.y, 2);
        Near(new Vector3(0.7071f, 0, -0.7071f), cube.rotation * Vector3.forward);
        Application.Run(1);
        Near(new Vector3(4, 2, 0), cube.position);
        Assert.Equal(0.2f, cube.localScale.y, 2);
        // After the yoyo loop has run backwards, position, scale and facing are back where they
        // began.
        Application.Run(6);
        Near(new Vector3(0, 0, 0), cube.position);
        Near(Vector3.one, cube.localScale);
        Near(Vector3.forward, cube.rotation * Vector3.forward);
    }
}
