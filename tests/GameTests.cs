/*
 * Drives the game one frame at a time through Program.Step and checks what the stub engine prints
 * and the state ControllerPlayer is left in. Each test gets a new instance whose constructor wipes
 * the saved keys, in memory and in playerprefs.txt, and builds a new scene, so kills start at
 * zero. Run sends console output to a fresh writer, so it returns only what its own frames
 * printed.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class GameTests
{
    private readonly ControllerPlayer game;

    public GameTests()
    {
        PlayerPrefs.DeleteAll();
        // DeleteAll clears only memory; Save writes the empty set over whatever file a previous
        // test left.
        PlayerPrefs.Save();
        this.game = Program.BuildScene();
    }

    private static string Run(params string[] lines)
    {
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        Array.ForEach(lines, Program.Step);
        return output.ToString();
    }

    private void AssertInGame(bool inGame)
    {
        // In a game the menu camera and listener are off and Player and spawner both active; out
        // of it, the reverse.
        Assert.Equal(!inGame, this.game.MenuCam.GetComponent<Camera>().enabled);
        Assert.Equal(!inGame, this.game.MenuCam.GetComponent<AudioListener>().enabled);
        Assert.Equal(inGame, this.game.Player.active && this.game.spawner.active);
    }

    [Fact]
    public void MenuUnlocksNextAt10000Kills()
    {
        string menu = Run("");
        foreach (string line in new[] { "Box (64", "Box (1280", "DeadTexture", "Стадия 1", "Убейте 10000", "Убийств: 0 / 10000", "Выбор стадии", "ExitTexture", "NextTextureDeactive" })
        {
            Assert.Contains(line, menu);
        }
        Assert.DoesNotContain("Play", menu);
        this.game.CountKillCyborg = 10000;
        Assert.Contains("NextTextureActive", Run(""));
    }

    [Fact]
    public void StageCardThenPlay()
    {
        Assert.Contains("PlayTexture", Run("click 200 300", ""));
        // Play is at 1920 / 1.5 = 1280, 1080 / 4 = 270, sized 480 by 120, so the point 1500, 300
        // lies inside it.
        string screen = Run("click 1500 300", "");
        this.AssertInGame(true);
        Assert.EndsWith("BackTexture\nDrawTexture (1280, 54, 120, 120) DeadTexture\nLabel (1536, 54, 240, 120) 0\n", screen);
    }

    [Fact]
    public void BackAndEscapeReturnToTheMenu()
    {
        Run("click 200 300", "click 1500 300", "click 100 100");
        this.AssertInGame(false);
        Run("click 1500 300", "key Escape");
        this.AssertInGame(false);
    }

    [Fact]
    public void ExitEndsTheLoop()
    {
        Console.SetIn(new StringReader("click 1500 600\nclick 200 300\n"));
        // Main builds a new scene, so the controller found afterwards is not this.game.
        Program.Main();
        Assert.True(Application.hasQuit);
        Assert.Equal(0, Object.FindObjectOfType<ControllerPlayer>().Stage);
    }

    [Fact]
    public void KillCountIsLoadedWhenSaved()
    {
        this.game.CountKillCyborg = 42;
        Run("");
        Assert.Equal(42, this.game.CountKillCyborg);
        this.game.SaveGame();
        Assert.Contains("kill=42", File.ReadAllText("playerprefs.txt"));
        // The prefs dictionary is read from the file only once, so here the 42 comes from memory.
        ControllerPlayer next = Program.BuildScene();
        Run("");
        Assert.Equal(42, next.CountKillCyborg);
    }

    [Fact]
    public void DeleteKeyWipesTheSavedKeys()
    {
        this.game.SaveGame();
        Run("key Delete");
        // DeleteAll changes only memory; the file keeps kill until written.
        PlayerPrefs.Save();
        Assert.DoesNotContain("kill", File.ReadAllText("playerprefs.txt"));
    }

    [Fact]
    public void InterstitialIsShownOnceLoaded()
    {
        Assert.DoesNotContain("Interstitial", Run(""));
        // A requested ad loads through PlayerLoop.Later as the next frame begins, so the first
        // frame shows none and the next two together show exactly one.
        Assert.Single(Regex.Matches(Run("", ""), "Interstitial shown"));
    }

    [Fact]
    public void OneBannerAfterTheFifthClick()
    {
        Assert.DoesNotContain("Banner", Run("click 1 1", "click 1 1", "click 1 1", "click 1 1"));
        Assert.Contains("Banner shown: Banner at Top", Run("click 1 1"));
        Assert.DoesNotContain("Banner", Run("click 1 1"));
    }

    [Fact]
    public void HeadHitTriplesTheDamage()
    {
        // Leaving 25 of 100 means 75 was applied, three times 25; the kill by the next head hit
        // logs variant 2.
        Run("hit head 25");
        Assert.Equal(25, Object.FindObjectOfType<Status>().health);
        Assert.Contains("variant 2", Run("hit head 9"));
    }

    [Fact]
    public void BodyHitTakesTheDamage()
    {
        Run("hit body 25");
        Assert.Equal(75, Object.FindObjectOfType<Status>().health);
        Assert.Matches("variant [01]\n", Run("hit body 75"));
    }

    [Fact]
    public void HitWithoutStatusDoesNothing()
    {
        GameObject crate = new GameObject("Crate");
        AS_Bullet bullet = crate.AddComponent<AS_Bullet>();
        crate.AddComponent<Hit_Head>().RootObject = crate;
        crate.AddComponent<Hit_Body>().RootObject = crate;
        crate.GetComponent<Hit_Head>().OnHit(new RaycastHit(), bullet);
        crate.GetComponent<Hit_Body>().OnHit(new RaycastHit(), bullet);
        Assert.Equal(0, this.game.CountKillCyborg);
    }

    [Fact]
    public void KillIsCountedOnceAndSaved()
    {
        Run("hit body 50");
        Status cyborg = Object.FindObjectOfType<Status>();
        Run("hit body 50");
        // Two body hits of 50 took 100 to 0 and counted the kill, so this call returns early and
        // the count stays 1.
        cyborg.ApplyDamage(50, new Vector3(), 0);
        Assert.False(cyborg);
        Assert.Contains("kill=1", File.ReadAllText("playerprefs.txt"));
        Assert.Contains("Убийств: 1 / 10000", Run(""));
        // The destroyed cyborg left the object list, so this hit spawns a new one.
        Run("hit head 40");
        Assert.Equal(2, this.game.CountKillCyborg);
    }

    [Fact]
    public void BulletIsDestroyed03SecondsAfterItsStart()
    {
        // The bullet made in the hit frame outlives two more frames of 0.1 s and is destroyed in
        // the third.
        Run("hit body 1", "", "");
        Assert.True(Object.FindObjectOfType<AS_Bullet>());
        Assert.Contains("Destroy Bullet", Run(""));
    }
}
