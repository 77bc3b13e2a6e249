/*
 * Drives whole rounds of the slicing game through the shared GameTest helpers and checks what the
 * game shows and plays, its score, lives and state after each step. The helpers advance time with
 * host.Wait and Frame, feed input with Run, Slice and Input.touches, and read the display through
 * Shows and Lines. Each test first calls Play to enter a mode and difficulty, and only then
 * asserts on its HUD, flying objects, timers or pause screen.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class RoundTests : GameTest
{
    /// <summary>
    /// Collects every live cowboy or bomb clone by its exact clone name, so halves and splats left
    /// by a cut are not counted.
    /// </summary>
    static GameObject[] Flying() => Engine.objects.Where(o => o.name == "Cowboy(Clone)" || o.name == "Bomb(Clone)").ToArray();

    [Theory]
    [InlineData("Arcade", "buttonyellow.png")]
    [InlineData("Classic", "wwwww.png")]
    public void ARoundShowsReadyThenGoThenItsHud(string mode, string pushButton)
    {
        // With pastGo false the round is still before Go, so the waits below time Ready at 0.5 s,
        // Go at 1.5 s and the HUD at 2.5 s.
        Play(mode, "Easy", pastGo: false);
        host.Wait(0.5f);
        Assert.True(Shows("sprite Ready.png"));
        Assert.False(Shows("sprite Go.png"));
        Assert.False(Shows("playing: BGMusic"));
        host.Wait(1);
        Assert.True(Shows("sprite Go.png"));
        Assert.False(Shows("sprite Ready.png"));
        host.Wait(1);
        Assert.False(Shows("sprite Go.png"));
        foreach (string hud in new[] { "sprite cowboyHead.png", "text \"X\"", "text \"Score \"", "sprite pipeLeft.png", "sprite pipeRight.png", "button player_pause.png" })
            Assert.True(Shows(hud), hud);
        Assert.Equal(2, Lines("button " + pushButton).Length);
        // The lowercase "x" lines track Classic lives (three here, two after one bomb in a later
        // test), and Arcade has none.
        Assert.Equal(mode == "Classic" ? 3 : 0, Lines("text \"x\"").Length);
    }

    [Fact]
    public void EachPipeSendsOneWaveAtATimeAfterGo()
    {
        Play("Arcade", "Easy", pastGo: false);
        // This tap comes before Go, and the empty check at 1.5 s shows it sent nothing.
        Run("tap buttonyellow.png 1");
        host.Wait(1.5f);
        Assert.Empty(Flying());
        host.Wait(0.6f);
        // Pipe 1 is tapped twice, but each pipe may still own only one wave in the checks below.
        Run("tap buttonyellow.png 1", "tap buttonyellow.png 2", "tap buttonyellow.png 1");
        var first = new Dictionary<GameObject, Vector3>();
        var last = new Dictionary<GameObject, Vector3>();
        // Records where each flying object first appeared and where it was on the last of 240
        // frames.
        for (int i = 0; i < 60 * 4; i++)
        {
            Frame();
            foreach (GameObject o in Flying())
            {
                if (!first.ContainsKey(o)) first[o] = o.transform.position;
                last[o] = o.transform.position;
            }
        }
        foreach (float pipe in new[] { -5.5f, 5.5f })
        {
            // A wave is grouped by the x at which its objects first showed, that is, by the pipe
            // that sent them.
            GameObject[] wave = first.Keys.Where(o => first[o].x == pipe).ToArray();
            int cowboys = wave.Count(o => o.tag == "Fruit");
            Assert.Contains(wave.Length, new[] { 3, 5 });
            // Bombs outnumber cowboys by one: a wave of 3 holds 1 cowboy and 2 bombs, a wave of 5
            // holds 2 cowboys and 3 bombs.
            Assert.Equal(wave.Length - cowboys - 1, cowboys);
            // Multiplying by -pipe points the sign toward the centre, so each object must have
            // moved inward by more than 4 / 5.5, about 0.73 units.
            Assert.All(wave, o => Assert.True((last[o].x - pipe) * -pipe > 4));
        }
        host.Wait(3);
        // Three more seconds clear every wave from the screen.
        Assert.Empty(Flying());
    }

    [Fact]
    public void SlicingACowboyScoresAndLeavesHalvesAndAFadingSplat()
    {
        Play("Arcade", "Medium");
        Slice("Cowboy", "Fruit");
        Vector3 slicer = GameObject.Find("Slicer").transform.position;
        Assert.Equal(0, slicer.x, 2);
        Assert.Equal(2, slicer.y, 2);
        // A cowboy is worth 6 on Medium, and 3 on Easy as the touch test shows.
        Assert.Equal(6, game.Score);
        Assert.Equal(1, game.CowboySlice);
        Assert.True(Shows("playing: Cowboypain"));
        Assert.True(Shows("object CowboyLeft(Clone)") && Shows("object CowboyRight(Clone)") && Shows("object Splat(Clone)"));
        Assert.False(Shows("object Cowboy(Clone)"));
        // At 2.9 s the halves are still there and the splat has faded to alpha 0.4; at 3.1 s the
        // halves are gone and by 5.1 s the splat is too.
        host.Wait(2.9f);
        Assert.Equal(2, Engine.objects.Count(o => o.name.StartsWith("CowboyLeft") || o.name.StartsWith("CowboyRight")));
        Assert.True(Shows("object Splat(Clone) at 512,461 alpha 0.4"));
        host.Wait(0.2f);
        Assert.DoesNotContain(Engine.objects, o => o.name.StartsWith("CowboyLeft") || o.name.StartsWith("CowboyRight"));
        host.Wait(2);
        Assert.DoesNotContain(Engine.objects, o => o.name == "Splat(Clone)");
    }

    /// <summary>
    /// Expected scores are two cowboy values plus a combo bonus: 3+3+12 on Easy, 6+6+20 on Medium
    /// and 9+9+30 on Hard.
    /// </summary>
    [Theory]
    [InlineData("Easy", 3 + 3 + 12)]
    [InlineData("Medium", 6 + 6 + 20)]
    [InlineData("Hard", 9 + 9 + 30)]
    public void TwoCowboysUnderOneRayMakeACombo(string difficulty, int score)
    {
        Play("Classic", difficulty);
        Spawn("Cowboy");
        Slice("Cowboy", "Fruit");
        Assert.Equal(score, game.Score);
        Assert.Equal(2, game.CowboySlice);
        Assert.True(Shows("object Combotext(Clone)"));
        // The combo sound must be the first "playing" line.
        Assert.Contains("Slicing Game - Combo", Lines("playing")[0]);
        Run("tap player_pause.png");
        host.Wait(0.5f);
        Run("tap menu.png");
        // Going through the menu and starting again resets the per-round cowboy count to zero.
        Play("Classic", difficulty);
        Assert.Equal(0, game.CowboySlice);
    }

    [Fact]
    public void OneTouchSlicesAndNoTouchOrTwoTurnTheSlicerOff()
    {
        Start(android: true);
        Play("Arcade", "Easy");
        Collider slicer = GameObject.Find("Slicer").collider;
        Assert.False(slicer.enabled);
        Vector3 at = Camera.main.WorldToScreenPoint(Spawn("Cowboy").transform.position);
        // Two touches over the cowboy must leave the slicer off and score nothing.
        Input.touches = new[] { new Touch { position = at }, new Touch { position = at } };
        Frame();
        Assert.False(slicer.enabled);
        Assert.Equal(0, game.Score);
        // A single aim afterwards turns the slicer on and slices the cowboy for the Easy value of
        // 3.
        Run("aim Fruit");
        Frame();
        Assert.True(slicer.enabled);
        Assert.Equal(3, game.Score);
        Run("point off");
        Frame();
        Assert.False(slicer.enabled);
    }

    [Fact]
    public void ABombInArcadeShakesAndTakesTenOnlyFromTen()
    {
        Play("Arcade", "Easy");
        // Starting at 15 lets the first bomb take ten, leaving 5; a second bomb at 5 takes
        // nothing.
        game.Score = 15;
        float cameraX = Camera.main.transform.position.x;
        Slice("Bomb", "Enemy");
        Frame();
        Assert.Equal(5, game.Score);
        Assert.True(Shows("playing: Metal hit"));
        Assert.NotEqual(cameraX, Camera.main.transform.position.x);
        Slice("Bomb", "Enemy");
        Assert.Equal(5, game.Score);
        Assert.Empty(Flying());
    }

    [Fact]
    public void BombsInClassicCostALifeOnlyAfterGo()
    {
        // A bomb before Go leaves all three lives; only after the 2.1 s wait does each bomb cost
        // one.
        Play("Classic", "Easy", pastGo: false);
        Slice("Bomb", "Enemy");
        Assert.Equal(3, game.Lives);
        host.Wait(2.1f);
        Slice("Bomb", "Enemy");
        Assert.Equal(2, game.Lives);
        Assert.Equal(2, Lines("text \"x\"").Length);
        Slice("Bomb", "Enemy");
        Assert.Equal(1, game.Lives);
        Assert.Single(Lines("text \"x\""));
    }

    [Theory]
    [InlineData(49, "Slicing Game - Try again 2")]
    [InlineData(50, "Slicing Game - You made partener")]
    public void ArcadeClockRunsOutIntoTheGameOverScreen(int score, string sound)
    {
        // On Hard the clock reads 0 : 43 after one second, so 45 seconds of waiting is enough to
        // reach TIME UP.
        Play("Arcade", "Hard");
        host.Wait(1);
        Assert.True(Shows("text \"0 : 43\""));
        // The end sound switches between a score of 49 and a score of 50.
        game.Score = score;
        WaitUntil(() => Shows("text \"TIME UP\""), 45);
        Assert.False(Shows("text \"0 :") || Shows("button buttonyellow.png") || Shows("sprite cowboyHead.png"));
        Assert.Contains(sound, Lines("playing")[0]);
        Frame();
        Assert.False(GameObject.Find("Slicer").collider.enabled);
        // The state stays Arcade for 2.9 s after TIME UP and is GameOver by 3.1 s.
        host.Wait(2.9f);
        Assert.Equal(GameManager.State.Arcade, game.GetCurrentState());
        host.Wait(0.2f);
        Assert.Equal(GameManager.State.GameOver, game.GetCurrentState());
    }

    [Fact]
    public void ClassicEndsWhenTheLastLifeGoes()
    {
        Play("Classic", "Easy");
        game.Score = 30;
        // Three bombs use up all three Classic lives.
        for (int i = 0; i < 3; i++) Slice("Bomb", "Enemy");
        Frame();
        Assert.True(Shows("text \" Game Over\""));
        Assert.False(Shows("button wwwww.png") || Shows("sprite cowboyHead.png") || Shows("text \"x\""));
        Assert.Contains("Slicing Game - You made partener", Lines("playing")[0]);
        Frame();
        Assert.False(GameObject.Find("Slicer").collider.enabled);
        host.Wait(3);
        Assert.Equal(GameManager.State.GameOver, game.GetCurrentState());
    }

    [Theory]
    [InlineData("Arcade")]
    [InlineData("Classic")]
    public void PauseStopsTimeUntilResumeOrMenu(string mode)
    {
        Play(mode, "Easy");
        Slice("Bomb", "Enemy");
        GameObject cowboy = Spawn("Cowboy");
        Run("tap player_pause.png");
        Assert.False(Shows("sprite cowboyHead.png") || Shows("button player_pause.png"));
        host.Wait(0.5f);
        Assert.True(Shows("sprite pauselabel.png") && Shows("button Resume.png") && Shows("button menu.png"));
        // Pausing sets timeScale to 0, so neither the cowboy's position nor Time.time changes
        // during the next second.
        Assert.Equal(0, Time.timeScale);
        Assert.True(AppLovin.bannerShown);
        Vector3 position = cowboy.transform.position;
        float time = Time.time;
        host.Wait(1);
        Assert.Equal(position, cowboy.transform.position);
        Assert.Equal(time, Time.time);
        Run("tap Resume.png");
        host.Wait(0.5f);
        Assert.False(AppLovin.bannerShown);
        Assert.NotEqual(position, cowboy.transform.position);
        Assert.True(Shows("sprite cowboyHead.png") && Shows("button player_pause.png"));
        Assert.Equal(mode == "Classic" ? 2 : 0, Lines("text \"x\"").Length);
        Assert.False(Shows("button Resume.png"));
        // The mode's push button is tapped before pausing again, so the menu check below also
        // covers objects launched just before leaving.
        Run("tap " + (mode == "Classic" ? "wwwww.png" : "buttonyellow.png"), "tap player_pause.png");
        host.Wait(0.5f);
        Run("tap menu.png");
        Assert.Equal(GameManager.State.MainMenu, game.GetCurrentState());
        Assert.Equal(1, Time.timeScale);
        GameObject[] flying = Flying();
        host.Wait(4);
        // After returning to the menu, no object that was not already flying may appear within
        // four seconds.
        Assert.Empty(Flying().Except(flying));
    }

    [Fact]
    public void Game10BombSpinsFallsAwayAndEndsThePlayersLives()
    {
        var player = new GameObject("Player").AddComponent<Game10_Player>();
        player.lives = 3;
        var bomb = new GameObject("bomb");
        var hit = bomb.AddComponent<Game10_Bomb>();
        host.Wait(0.1f);
        // A Game10 bomb rotates on its own, so 0.1 s is enough to leave identity.
        Assert.NotEqual(Quaternion.identity, bomb.transform.rotation);
        // One hit drops the player from 3 lives to 0 and removes the bomb by the next frame.
        hit.Hit();
        Frame();
        Assert.Equal(0, player.lives);
        Assert.DoesNotContain(bomb, Engine.objects);
        var falling = new GameObject("falling bomb");
        falling.AddComponent<Game10_Bomb>();
        // A bomb with a Rigidbody is still present at 0.5 s and gone by 1.5 s.
        falling.AddComponent<Rigidbody>();
        host.Wait(0.5f);
        Assert.Contains(falling, Engine.objects);
        host.Wait(1);
        Assert.DoesNotContain(falling, Engine.objects);
    }
}
