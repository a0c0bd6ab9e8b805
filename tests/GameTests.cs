/*
 * Plays the level that Program builds, frame by frame on the stub engine, and checks what the
 * game's scripts do. The constructor resets keys, time and GeneralScript's static score, energy
 * and health. It then loads scene 1 to drop the previous test's objects, builds the level and
 * steps one frame, so every active script has run Start. Tests move the player with Put, hold keys
 * with Hold, step on, and check positions, animator flags, tags and static fields. Quitting is
 * only counted.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The scripts keep static state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays the level that the example builds, through the game's own scripts.
public class GameTests
{
    static int quits;
    readonly GameObject player, bug;

    /// <summary>
    /// Added once for the whole run; each test's constructor sets quits back to 0.
    /// </summary>
    static GameTests() => Application.quitting += () => quits++;

    public GameTests()
    {
        Input.SetKeys();
        Time.timeScale = Time.time = 1;
        GeneralScript.bitScore = GeneralScript.PlayerEnergy = quits = 0;
        GeneralScript.health = 3;
        SceneManager.LoadScene(1);
        // Build is called directly because the tests never run Main, which is what links
        // sceneLoaded to Build.
        Program.Build(1);
        Engine.Step();
        player = GameObject.Find("Player");
        bug = GameObject.Find("Bug");
    }

    Vector3 At => player.transform.position;
    static GameObject[] Spells => GameObject.FindGameObjectsWithTag("Spell");

    void Put(float x, float y) => player.transform.position = new Vector3(x, y, 0);

    /// <summary>
    /// Keys count as newly pressed only in the first of the frames, and all of them are let go
    /// afterwards.
    /// </summary>
    static void Hold(int frames, params KeyCode[] keys)
    {
        Input.SetKeys(keys);
        Engine.Step(frames);
        Input.SetKeys();
    }

    [Fact]
    public void MenuPlayLoadsTheNextSceneAndQuitCloses()
    {
        SceneManager.LoadScene(0);
        // With no Build(0) here, the menu script is made by hand; its QuitGame reaches the quits
        // counter and playGame moves to scene 1.
        var menu = new GameObject().AddComponent<MenuScript>();
        menu.QuitGame();
        menu.playGame();
        Assert.Equal(1, quits);
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void EscapePausesAndEscapeOrResumeLetsTimeRun()
    {
        var pause = GameObject.Find("PauseMenu").GetComponent<PauseMenu>();
        Func<(bool, bool, float)> state = () => (PauseMenu.isPaused, pause.pauseMenu.activeSelf, Time.timeScale);
        // Escape held for three frames is newly pressed only in the first, so it toggles the pause
        // once; the third Escape pauses again and ResumeGame undoes it.
        Hold(3, KeyCode.Escape);
        Assert.Equal((true, true, 0f), state());
        Hold(1, KeyCode.Escape);
        Assert.Equal((false, false, 1f), state());
        Hold(1, KeyCode.Escape);
        pause.ResumeGame();
        Assert.Equal((false, false, 1f), state());
        pause.QuitGame();
        Assert.Equal(1, quits);
    }

    // The highest the player gets, holding W from the ground at x.
    float Peak(float x)
    {
        Put(x, 1);
        Engine.Step(2);
        Input.SetKeys(KeyCode.W);
        return Enumerable.Range(0, 40).Max(i =>
        {
            Engine.Step();
            return At.y;
        });
    }

    [Fact]
    public void PlayerWalksFallsLandsJumpsOnlyFromTheGroundAndStopsAtWallsAndCeilings()
    {
        var animator = player.GetComponent<Animator>();
        Hold(10, KeyCode.RightArrow);
        Assert.True(At.x > -8 && animator.GetBool("isWalking") && !player.GetComponent<SpriteRenderer>().flipX);
        Put(-10, 4);
        Engine.Step();
        Hold(10, KeyCode.UpArrow);
        Assert.True(At.y < 3.9f && animator.GetBool("Jumping"));
        Engine.Step(60);
        // Ground tops are at y -0.1 and the player's box is 2 high, so a player that has landed is
        // centred from about 0.9.
        Assert.InRange(At.y, 0.9f, 1.2f);
        Assert.False(animator.GetBool("Jumping"));
        Hold(30, KeyCode.LeftArrow);
        Assert.True(player.GetComponent<SpriteRenderer>().flipX);
        Assert.InRange(At.x, -13.4f, -13f);
        Assert.InRange(Peak(-10), 2f, 2.5f);
        // At x -7 the ceiling's underside at y 2.5 caps a player 2 high with its centre near 1.5,
        // below the open-sky peak at x -10.
        Assert.InRange(Peak(-7), 1f, 1.6f);
    }

    [Fact]
    public void SpaceCastsOneUnitAheadForOneEnergyThenWaitsAndNeedsEnergyAndNoPause()
    {
        // Energy is 0 after the reset, so this Space casts nothing; pausing then blocks a cast
        // even with 3 energy.
        Hold(5, KeyCode.Space);
        PauseMenu.isPaused = true;
        GeneralScript.PlayerEnergy = 3;
        Hold(5, KeyCode.Space);
        Assert.Empty(Spells);
        PauseMenu.isPaused = false;
        Hold(1, KeyCode.Space);
        Assert.Equal(At.x + 1, Spells.Single().transform.position.x);
        // Held on for 25 more frames, Space gives just one more cast, leaving 1 of the 3 energy.
        Hold(23, KeyCode.Space);
        Assert.Single(Spells);
        Hold(2, KeyCode.Space);
        Assert.Equal(1, GeneralScript.PlayerEnergy);
    }

    [Fact]
    public void SpellsFlyTheirWayBounceOffTheGroundAndVanishAfterThreeSeconds()
    {
        GeneralScript.PlayerEnergy = 1;
        Put(3, 1);
        Hold(1, KeyCode.LeftArrow);
        Engine.Step(2);
        Hold(1, KeyCode.Space);
        var spell = Spells.Single().transform;
        Assert.Equal(At.x - 1, spell.position.x);
        // Facing left turns the spell 180 degrees about z, a quaternion whose z is 1.
        Assert.Equal(1, spell.localRotation.z, 3);
        var path = Enumerable.Range(0, 60).Select(i =>
        {
            Engine.Step();
            return spell.position;
        }).ToList();
        Assert.True(path[59].x < path[0].x - 10);
        // The lowest point lies strictly inside the path, so the spell came down and went back up.
        Assert.InRange(path.FindIndex(p => p.y == path.Min(q => q.y)), 1, 58);
        // 60 plus 89 frames after the cast is 2.98 seconds at 0.02 each, so the spell is still
        // alive; two frames more pass three seconds.
        Engine.Step(89);
        Assert.True(spell);
        Engine.Step(2);
        Assert.False(spell);
    }

    // Steps off, then onto the bug.
    void Touch()
    {
        // Standing elsewhere for a frame first makes the overlap with the bug a fresh
        // OnTriggerEnter2D.
        Put(0, 1);
        Engine.Step();
        Put(bug.transform.position.x, bug.transform.position.y);
        Engine.Step(2);
    }

    GameObject CastAtTheBug()
    {
        GeneralScript.PlayerEnergy = 1;
        Put(bug.transform.position.x - 3, 1);
        Hold(1, KeyCode.Space);
        Engine.Step(15);
        return Spells.Single();
    }

    [Fact]
    public void BugsPatrolHurtThePlayerAndFloatAwayFromSpellsThatVanishSoon()
    {
        // After 100 frames the bug, which started at x 11.5, is between x 12.5 and 14.4.
        Engine.Step(100);
        Assert.InRange(bug.transform.position.x, 12.5f, 14.4f);
        Assert.True(bug.GetComponent<SpriteRenderer>().flipX);
        Touch();
        Assert.Equal(2, GeneralScript.health);
        Assert.False(bug.GetComponent<SpriteRenderer>().flipX);
        var spell = CastAtTheBug();
        Assert.True(spell.GetComponent<Animator>().GetBool("HitsBug"));
        // About 30 frames after the cast, far short of three seconds, the spell has vanished.
        Engine.Step(15);
        Assert.False(spell);
        Assert.False(bug.GetComponent<BugScript>().getHostile() || bug.GetComponent<Animator>().GetBool("isHostile"));
        Assert.True(bug.transform.position.y > 2);
    }

    [Fact]
    public void HeartsHangFromTheCameraAndHostileBugsCostLivesToTheLast()
    {
        var hearts = GameObject.FindGameObjectsWithTag("Heart");
        Assert.Equal(3, hearts.Length);
        Hold(10, KeyCode.RightArrow);
        var camera = GameObject.Find("Camera").transform.position;
        Assert.Equal(new Vector3(camera.x - 8, camera.y + 4, 0), hearts[0].transform.position);
        Touch();
        Assert.Equal(2, player.GetComponent<HurtScript>().lives);
        Assert.False(hearts[2]);
        // Each one-second jump in Time.time puts the next touch past the half-second in which no
        // harm is done.
        Time.time += 1;
        Touch();
        Time.time += 1;
        Touch();
        Assert.False(player);
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void NoHarmWithinHalfASecondNorFromHarmlessBugs()
    {
        Touch();
        // The second touch comes in the same instant, inside the half-second, and costs nothing.
        Touch();
        // After the spell the bug is harmless, so a touch a second later costs nothing either.
        CastAtTheBug();
        Time.time += 1;
        Touch();
        Assert.Equal(2, player.GetComponent<HurtScript>().lives);
    }

    [Fact]
    public void ThePuzzleCountsItsEightBitsAndBitsAreCollected()
    {
        Assert.Equal(8, GeneralScript.zeros + GeneralScript.ones);
        Assert.Equal(System.Numerics.BitOperations.PopCount((uint)GeneralScript.puzzleValue), GeneralScript.ones);
        var bits = GameObject.FindGameObjectsWithTag("Bit");
        // Worked case: with one zero, bits[0] shows Val false and bits[1] shows true.
        Assert.Equal(GeneralScript.zeros < 1, bits[0].GetComponent<Animator>().GetBool("Val"));
        Assert.Equal(GeneralScript.zeros < 2, bits[1].GetComponent<Animator>().GetBool("Val"));
        Put(bits[0].transform.position.x, 1);
        Engine.Step();
        Assert.Equal(1, GeneralScript.bitScore);
        Assert.False(bits[0]);
    }

    [Fact]
    public void NibblesGiveTheirEnergyAndTheHudShowsIt()
    {
        var nibble = GameObject.Find("Nibble");
        Assert.Equal(3, nibble.GetComponent<Animator>().GetInteger("EnergyValue"));
        Put(nibble.transform.position.x, 1);
        Engine.Step();
        Assert.False(nibble);
        // Collecting the nibble of value 3 makes the HUD read "Bits: 3".
        Assert.Equal("Bits: 3", GameObject.Find("HUD").GetComponent<Text>().text);
    }

    [Fact]
    public void CheckPointsSaveTheRespawnFallsGoBackThereAndTheEndLoadsTheNextScene()
    {
        var checkPoint = GameObject.Find("CheckPoint").transform.position;
        Put(checkPoint.x, checkPoint.y);
        Engine.Step();
        Assert.Equal(checkPoint, player.GetComponent<PlayerScript>().getCheckpoint());
        Put(20.5f, 1);
        // From x 20.5 the player falls through the gap between the grounds, and within 80 frames
        // is back at the checkpoint's x.
        Engine.Step(80);
        Assert.Equal(checkPoint.x, At.x);
        Put(GameObject.Find("End").transform.position.x, 1);
        Engine.Step();
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void TheCameraFollowsThePlayerTenUnitsBack()
    {
        Hold(10, KeyCode.RightArrow, KeyCode.UpArrow);
        Assert.Equal(new Vector3(At.x, At.y, -10), GameObject.Find("Camera").transform.position);
    }

    [Fact]
    public void FloatingThingsBobUpAndDown()
    {
        var floater = GameObject.Find("Floater");
        var ys = Enumerable.Range(0, 400).Select(i =>
        {
            Engine.Step();
            return floater.transform.position.y;
        }).ToList();
        var moves = ys.Zip(ys.Skip(1), (a, b) => b - a);
        Assert.Contains(moves, move => move > 0);
        Assert.Contains(moves, move => move < 0);
        Assert.True(floater.GetComponent<Animator>().GetBool("IsHostile"));
    }
}
