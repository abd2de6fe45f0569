/*
 * Drives the game through the example host: each test loads a scene by name, steps 0.02-second
 * frames with keys held through Scenes.Run, and checks positions, animator states, health, score
 * and the sound names that Scenes.Sounds drains. The engine's objects, time and input are static,
 * so the tests run one at a time and each begins with Scenes.Load, which drops the previous
 * scene's objects except those kept. Day1 loads the first level, lets it settle for five frames
 * and drains its sounds, so a test hears only what its own input causes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The engine's state is static: one test at a time, each loading its scene first.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so each test starts from seed 1.
    /// </summary>
    public GameTests() => UnityEngine.Random.InitState(1);

    /// <summary>
    /// Prefabs are not in Engine.objects, so only scene objects and their copies are counted.
    /// </summary>
    static List<GameObject> Tagged(string tag) => Engine.objects.Where(o => o.CompareTag(tag)).ToList();

    static leon Day1()
    {
        Scenes.Load("day1");
        // Five frames let Awake and Start run; draining the sounds then discards any that played
        // at start.
        Scenes.Run(0.1f);
        Scenes.Sounds();
        return Scenes.Find<leon>();
    }

    static string State(leon player) => player.GetComponent<Animator>().state;

    [Fact]
    public void MenuButtonsLoadScenesAndQuit()
    {
        Scenes.Load("Main menu");
        var menu = Scenes.Find<menuController>();
        menu.playGame();
        Assert.Equal("day1", SceneManager.GetActiveScene().name);
        // LoadScene drops every object not marked keep, so this checks that the menu's object was
        // kept.
        Assert.Contains(menu.gameObject, Engine.objects);
        var player = Scenes.Find<leon>();
        menu.restart();
        Assert.Equal("day1", SceneManager.GetActiveScene().name);
        // restart rebuilds day1, so a new leon replaces the old one.
        Assert.NotSame(player, Scenes.Find<leon>());
        menu.MainMenu();
        Assert.Equal("Main menu", SceneManager.GetActiveScene().name);
        menu.exit_desktop();
        Assert.True(Application.quitting);
    }

    [Fact]
    public void MenuZombiesSpawnAtTheSidesAndWalkInward()
    {
        Scenes.Load("Main menu");
        Scenes.Run(4.5f);
        var zombies = Tagged("enemy");
        Assert.NotEmpty(zombies);
        foreach (var zombie in zombies)
        {
            float x = zombie.transform.position.x, speed = zombie.GetComponent<zom_mainMenu>().speed;
            // Zombies spawn at x = ±10, so after 4.5 s each has walked inward but not yet reached
            // ±6.
            Assert.InRange(Math.Abs(x), 6f, 9.9f);
            Assert.Equal(x < 0 ? 1f : -1f, speed);
            Assert.Equal(speed > 0 ? 0f : 180f, zombie.transform.rotation.eulerAngles.y);
        }
    }

    [Fact]
    public void LeonWalksBothWaysThenIdles()
    {
        var player = Day1();
        Scenes.Run(0.5f, KeyCode.D);
        // 25 frames of D reach x = 5, which is 0.2 per frame, so 5 frames of A bring him back to x
        // = 4.
        Assert.Equal(5f, player.transform.position.x, 3);
        Assert.Equal("walk", State(player));
        Scenes.Run(0.1f, KeyCode.A);
        Assert.Equal(4f, player.transform.position.x, 3);
        // The value cos(180°) = -1 shows he turned to face left.
        Assert.Equal(-1f, player.transform.right.x, 3);
        Scenes.Run(0.1f);
        Assert.Equal("idle", State(player));
    }

    [Fact]
    public void LeonJumpsOnceUntilHeLands()
    {
        var player = Day1();
        // Space held for one frame is a single press, because GetKeyDown is true only on a frame
        // where the key was not held before.
        Scenes.Run(0.02f, KeyCode.Space);
        Assert.Equal(new[] { "player_jump" }, Scenes.Sounds());
        Scenes.Run(0.3f);
        Assert.True(player.transform.position.y > 2f);
        Assert.Equal("jump", State(player));
        Scenes.Run(0.02f, KeyCode.Space);
        Assert.Empty(Scenes.Sounds());
        Scenes.Run(2f);
        // Two seconds is enough to land back at y = 1, his resting height.
        Assert.Equal(1f, player.transform.position.y);
        Scenes.Run(0.02f, KeyCode.Space);
        Assert.Equal(new[] { "player_jump" }, Scenes.Sounds());
    }

    [Fact]
    public void LeonAimsAndFiresOnlyStandingOnTheGround()
    {
        var player = Day1();
        Scenes.Run(0.02f, KeyCode.Mouse1);
        Assert.Equal("aim", State(player));
        Scenes.Run(0.02f, KeyCode.Mouse1, KeyCode.Mouse0);
        Assert.Equal("fire", State(player));
        Assert.Equal(new[] { "player_aim", "pistol" }, Scenes.Sounds());
        // The firepoint is the player's transform, so the single bullet starts at his position.
        Assert.Equal(player.transform.position, Assert.Single(Tagged("bullet")).transform.position);

        Scenes.Run(0.1f);
        Scenes.Run(0.1f, KeyCode.D);
        // Firing while walking plays no pistol sound.
        Scenes.Run(0.02f, KeyCode.D, KeyCode.Mouse1, KeyCode.Mouse0);
        Assert.DoesNotContain("pistol", Scenes.Sounds());
        Scenes.Run(0.1f);
        Scenes.Run(0.02f, KeyCode.Space);
        Scenes.Run(0.1f, KeyCode.Mouse1);
        // Aiming and firing in mid-air after a jump also plays no pistol sound.
        Scenes.Run(0.02f, KeyCode.Mouse1, KeyCode.Mouse0);
        Assert.DoesNotContain("pistol", Scenes.Sounds());

        // The aim let go after a jump that aiming blocked does not hold on past the next landing.
        Scenes.Run(2f);
        Scenes.Run(0.02f, KeyCode.Mouse1);
        Scenes.Run(0.02f, KeyCode.Mouse1, KeyCode.Space);
        Scenes.Run(0.1f);
        Scenes.Run(0.02f, KeyCode.Space);
        Scenes.Run(2f);
        Scenes.Run(0.02f, KeyCode.Mouse0);
        Assert.DoesNotContain("pistol", Scenes.Sounds());
    }

    [Fact]
    public void BulletsHurtAZombieUntilTheSeventhKillsItAndScores()
    {
        var player = Day1();
        Scenes.Run(7f);
        var zombie = Tagged("enemy").First();
        // If the zombie is on the left, a one-frame tap of A turns leon to face it before he
        // stands still.
        if (zombie.transform.position.x < 0) Scenes.Run(0.02f, KeyCode.A);
        Scenes.Run(0.1f);
        Assert.Equal("0", Scenes.Find<Text>().text);
        var sounds = new List<string>();
        for (int shot = 1; shot <= 7; shot++)
        {
            Assert.Contains(zombie, Engine.objects);
            Scenes.Sounds();
            Scenes.Run(0.02f, KeyCode.Mouse1, KeyCode.Mouse0);
            // This waits up to 50 frames for a copy named impact; Instantiate keeps the prefab's
            // name and its default Untagged tag.
            for (int i = 0; i < 50 && Tagged("Untagged").All(o => o.name != "impact"); i++) Scenes.Run(0.02f, KeyCode.Mouse1);
            Assert.Empty(Tagged("bullet"));
            sounds = Scenes.Sounds();
            Assert.Contains("zom_hit", sounds);
            Scenes.Run(0.2f, KeyCode.Mouse1);
            Assert.DoesNotContain(Tagged("Untagged"), o => o.name == "impact");
        }
        Assert.DoesNotContain(zombie, Engine.objects);
        Assert.Contains(sounds, s => s == "zom1_death" || s == "zom2_death");
        // One kill raises the score text from "0" to "10".
        Assert.Equal("10", Scenes.Find<Text>().text);
    }

    [Fact]
    public void ZombiesComeAfterFiveSecondsFromBothSidesEveryOneOrTwoSeconds()
    {
        Day1();
        Scenes.Run(4.9f);
        Assert.Empty(Tagged("enemy"));
        var seen = new List<GameObject>();
        float last = 0f;
        for (int i = 0; i < 400; i++)
        {
            Scenes.Run(0.02f);
            foreach (var zombie in Tagged("enemy").Except(seen).ToList())
            {
                seen.Add(zombie);
                float x = zombie.transform.position.x, speed = zombie.GetComponent<zom>().speed;
                // Every zombie appears exactly on a spawn point at x = ±10.
                Assert.Equal(10f, Math.Abs(x));
                Assert.Equal(x < 0 ? 1f : -1f, speed);
                Assert.Equal(speed > 0 ? 0f : 180f, zombie.transform.rotation.eulerAngles.y);
                // Each spawn plays exactly one sound, named after the zombie object.
                Assert.Equal(new[] { zombie.name }, Scenes.Sounds());
                // The time between spawns, rounded to 0.01 s, is either 1 or 2 seconds.
                if (seen.Count > 1) Assert.Contains(MathF.Round(Time.time - last, 2), new[] { 1f, 2f });
                last = Time.time;
            }
        }
        // The window runs from 4.9 to 12.9 s; with the first spawn at about 5 s, gaps of 2 give
        // spawns at 5, 7, 9 and 11 s, and gaps of 1 give 5 through 12 s, hence 4 to 8.
        Assert.InRange(seen.Count, 4, 8);
    }

    [Fact]
    public void EachZombieContactHurtsLeonUntilTheTenthKillsHim()
    {
        var player = Day1();
        int hits = 0;
        var sounds = new List<string>();
        for (int i = 0; i < 5000 && player.gameObject.activeSelf; i++)
        {
            Scenes.Run(0.02f);
            sounds = Scenes.Sounds();
            if (!sounds.Contains("player_dmg")) continue;
            hits += sounds.Count(s => s == "player_dmg");
            // Each player_dmg costs 10 health, and the health bar mirrors the value.
            Assert.Equal(100 - 10 * hits, player.health);
            Assert.Equal(player.health, Scenes.Find<Slider>().value);
        }
        // Nine player_dmg sounds leave 10 health; the tenth contact takes it to 0 with
        // player_death instead, and the loop stops once leon's object is inactive.
        Assert.Equal(9, hits);
        Assert.Equal(0, player.health);
        Assert.Contains("player_death", sounds);
        // 1.58 s is 79 frames still in day1; the 80th frame is the first in gameOver.
        Scenes.Run(1.58f);
        Assert.Equal("day1", SceneManager.GetActiveScene().name);
        Scenes.Run(0.02f);
        Assert.Equal("gameOver", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void TheEdgesRemoveZombiesAndBulletsButNotLeon()
    {
        var player = Day1();
        Scenes.Run(1f, KeyCode.D);
        Scenes.Run(0.1f);
        Scenes.Run(0.02f, KeyCode.Mouse1, KeyCode.Mouse0);
        Assert.Single(Tagged("bullet"));
        Scenes.Run(0.2f);
        // Leon is at x = 10 after a second of walking right, 5 units from the wall at x = 15,
        // which removes the bullet within 0.2 s.
        Assert.Empty(Tagged("bullet"));
        Scenes.Run(0.5f, KeyCode.D);
        Scenes.Run(0.1f);
        // Another 0.5 s of walking takes him from 10 to 15, into the right wall's trigger, yet his
        // object stays.
        Assert.Equal(15f, player.transform.position.x, 3);
        Assert.Contains(player.gameObject, Engine.objects);
        Scenes.Run(7f);
        var zombie = Tagged("enemy").First();
        // At x = -14.5 the zombie's 1-wide box overlaps the left wall's trigger, which is 1 wide
        // around x = -15.
        zombie.transform.position.x = -14.5f;
        Scenes.Run(0.02f);
        Assert.DoesNotContain(zombie, Engine.objects);
    }
}
