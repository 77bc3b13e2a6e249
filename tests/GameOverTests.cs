/*
 * Tests the end-of-round screen and the ad, leaderboard and check-in services by tapping buttons,
 * then reading the scene description and the printed service lines. The game-over screen reveals
 * its parts over time, so each Wait is sized to fall just before or just after one of them. Said
 * is called before an action to drop earlier output, so the next Said holds only what that action
 * printed.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GameOverTests : GameTest
{
    /// <summary>
    /// Waiting 3.1 seconds is enough to reach the GameOver state, as the first test checks, but the
    /// screen's last parts need 3.6 seconds more.
    /// </summary>
    void EndClassicRound(int score, string difficulty = "Easy")
    {
        Play("Classic", difficulty);
        game.Score = score;
        game.Lives = 0;
        host.Wait(3.1f);
    }

    /// <summary>
    /// After GameOver the score shows between 0.5 and 1.1 s, the text 1 between 1.1 and 2.1 s, and
    /// New3 with both buttons between 2.1 and 3.7 s. After the restart, the lower score of 25 must
    /// leave a single 40 line and no New3.
    /// </summary>
    [Fact]
    public void GameOverShowsScoreThenCountThenANewBestThatIsKept()
    {
        Play("Classic", "Easy");
        Slice("Cowboy", "Fruit");
        game.Score = 40;
        game.Lives = 0;
        host.Wait(3.1f);
        Assert.Equal(GameManager.State.GameOver, game.GetCurrentState());
        host.Wait(0.5f);
        Assert.False(Shows("text \"40\""));
        host.Wait(0.6f);
        Assert.True(Shows("text \"40\""));
        Assert.False(Shows("text \"1\""));
        host.Wait(1);
        Assert.True(Shows("text \"1\""));
        Assert.False(Shows("sprite New3.png"));
        host.Wait(1.6f);
        Assert.True(Shows("sprite New3.png") && Shows("button ReplayNew.png") && Shows("button MenuNew.png"));
        Assert.Equal(2, Lines("text \"40\"").Length);
        Start();
        EndClassicRound(25);
        host.Wait(3.6f);
        Assert.Single(Lines("text \"40\""));
        Assert.False(Shows("sprite New3.png"));
        Assert.Equal(40, PlayerPrefs.GetFloat("ClassicScore"));
    }

    /// <summary>
    /// The 6.7 seconds are EndClassicRound's 3.1 plus the 3.6 seconds before MenuNew.png can be
    /// tapped.
    /// </summary>
    [Fact]
    public void ReplayShowsTheFullScreenAdAndStartsTheSameRoundAndMenuLeaves()
    {
        EndClassicRound(0, "Medium");
        host.Wait(3.6f);
        Assert.True(Shows("text \"0\""));
        Said();
        Run("tap ReplayNew.png");
        Assert.Contains("RevMob: full-screen ad shown", Said());
        Assert.Equal(GameManager.State.Classic, game.GetCurrentState());
        Assert.Equal(GameManager.GameDifficulties.Medium, game.CurrentGameDifficulties);
        Run("tap wwwww.png 1");
        host.Wait(1);
        Assert.True(Shows("sprite Go.png"));
        Assert.DoesNotContain(Engine.objects, o => o.name == "Cowboy(Clone)" || o.name == "Bomb(Clone)");
        game.Lives = 0;
        host.Wait(6.7f);
        Run("tap MenuNew.png");
        Assert.Equal(GameManager.State.MainMenu, game.GetCurrentState());
    }

    /// <summary>
    /// The saved best of 90 is submitted, not the round's 10, and only once after login; once
    /// logged in, the Arcade best goes to board 3135 with no new dialog.
    /// </summary>
    [Fact]
    public void SubmitSendsTheModesBestOnceLoggedIn()
    {
        PlayerPrefs.SetFloat("ClassicScore", 90);
        EndClassicRound(10);
        Said();
        Run("tap submit1.png", "cancel");
        EndClassicRound(10);
        Run("tap submit1.png");
        Assert.Contains("Swarm: login dialog opened", Said());
        Run("login");
        Assert.Single(Said().Split('\n'), l => l == "Swarm: score 90 submitted to board 3335");
        PlayerPrefs.SetFloat("ArcadeScore", 120);
        Play("Arcade", "Easy");
        game.ChangeState(GameManager.State.GameOver);
        Said();
        Run("tap submit1.png");
        string said = Said();
        Assert.Contains("Swarm: score 120 submitted to board 3135", said);
        Assert.DoesNotContain("login dialog", said);
    }

    [Fact]
    public void LeaderboardsShowAfterALoginAndAnswersBringBackTheMenu()
    {
        Run("tap Option.png", "cancel");
        Assert.Equal(GameManager.State.MainMenu, game.GetCurrentState());
        Said();
        Run("tap leaderboardbtn.png");
        Assert.Contains("Swarm: login dialog opened", Said());
        Run("tap Option.png", "login");
        Assert.Contains("Swarm: leaderboards", Said());
        Assert.Equal(GameManager.State.MainMenu, game.GetCurrentState());
        Run("tap leaderboardbtn.png");
        string said = Said();
        Assert.Contains("Swarm: leaderboards", said);
        Assert.DoesNotContain("login dialog", said);
        Start();
        Run("tap Option.png", "login");
        Assert.Equal(GameManager.State.MainMenu, game.GetCurrentState());
    }

    [Fact]
    public void AdsOpenTheLinkAndTheBannerHidesInPlay()
    {
        Said();
        Run("tap MoreGames.png");
        Assert.Contains("RevMob: ad link opened", Said());
        game.OpenAdsLinks();
        Assert.Contains("RevMob: ad link opened", Said());
        game.ShowFullScreenAds();
        Assert.Contains("RevMob: full-screen ad shown", Said());
        Play("Classic", "Easy", pastGo: false);
        Assert.False(AppLovin.bannerShown);
    }

    /// <summary>
    /// Four screens offer the button, and exactly four lines are required, so a doubled print also
    /// fails.
    /// </summary>
    [Fact]
    public void CheckInFromEveryScreenThatOffersIt()
    {
        Run("tap heyzap_button.png", "tap NewGame.png", "tap heyzap_button.png", "tap ArcadeMode.png", "tap heyzap_button.png");
        Run("tap Easy.png");
        game.ChangeState(GameManager.State.GameOver);
        Run("tap heyzap_button.png");
        Assert.Equal(4, Said().Split('\n').Count(l => l == "Heyzap: checked in"));
    }

    /// <summary>
    /// One frame is enough to draw the loading texture over 1024 by 768; once IsLoading is cleared,
    /// nothing is drawn.
    /// </summary>
    [Fact]
    public void LoadingDrawsItsTextureOverTheWholeScreen()
    {
        game.IsLoading = true;
        Frame();
        Assert.True(Shows("gui: loading at (0, 0, 1024, 768)"));
        game.IsLoading = false;
        Frame();
        Assert.False(Shows("gui:"));
    }
}
