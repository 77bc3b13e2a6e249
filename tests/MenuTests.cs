/*
 * Taps through the main, mode, difficulty, option, help and pause screens, checking the state, the
 * visible buttons and sprites, the volume and the music. Start() restarts with the same saved
 * settings, so the tests use it to check that choices are kept.
 */
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
    /// <summary>
    /// The banner and the music are checked before any tap; after Exit, Engine.Frame returning
    /// false is what shows that the game quit.
    /// </summary>
    [Fact]
    public void MainMenuShowsItsBannerAndMusicAndLeadsOnOrQuits()
    {
        Assert.True(AppLovin.bannerShown);
        Assert.True(Shows("playing: BGMusic"));
        Run("tap NewGame.png");
        Assert.True(Shows("button ArcadeMode.png"));
        Run("tap Back.png", "tap Option.png");
        Assert.True(Shows("button Help.png"));
        Run("tap Back.png", "tap Exit.png");
        Assert.False(Engine.Frame());
    }

    /// <summary>
    /// The mode is set as soon as its button is tapped, before a difficulty is picked.
    /// </summary>
    [Fact]
    public void ModeSelectionSetsTheModeAndGoesBack()
    {
        Run("tap NewGame.png", "tap ClassicMode.png");
        Assert.Equal(GameManager.GameModes.Classic, game.CurrentMode);
        Assert.True(Shows("button Easy.png"));
        Run("tap Back.png", "tap ArcadeMode.png");
        Assert.Equal(GameManager.GameModes.Arcades, game.CurrentMode);
        Assert.Equal(GameManager.State.Difficulty, game.GetCurrentState());
        Run("tap Back.png", "tap Back.png");
        Assert.True(Shows("button NewGame.png"));
    }

    /// <summary>
    /// Back from the difficulty screen returns to Modes, not to the main menu.
    /// </summary>
    [Fact]
    public void DifficultyStartsTheChosenModeAtThatLevel()
    {
        Run("tap NewGame.png", "tap ArcadeMode.png", "tap Back.png");
        Assert.Equal(GameManager.State.Modes, game.GetCurrentState());
        Run("tap ArcadeMode.png", "tap Hard.png");
        Assert.Equal(GameManager.State.Arcade, game.GetCurrentState());
        Assert.Equal(GameManager.GameDifficulties.Hard, game.CurrentGameDifficulties);
        Start();
        Play("Classic", "Medium", pastGo: false);
        Assert.Equal(GameManager.State.Classic, game.GetCurrentState());
        Assert.Equal(GameManager.GameDifficulties.Medium, game.CurrentGameDifficulties);
    }

    /// <summary>
    /// The On images are the ones tapped to switch off: the volume drops to 0, BGMusic stops and
    /// the Off images take their place, and this survives the restart.
    /// </summary>
    [Fact]
    public void OptionsSwitchSoundAndMusicAndKeepThem()
    {
        Run("tap Option.png", "tap SoundOn.png", "tap MusicOn.png");
        Assert.Equal(0, AudioListener.volume);
        Assert.False(Shows("playing: BGMusic"));
        Assert.True(Shows("button SoundOff.png") && Shows("button MusicOff.png"));
        Assert.False(Shows("button SoundOn.png") || Shows("button MusicOn.png"));
        Start();
        Assert.Equal(0, AudioListener.volume);
        Assert.False(Shows("playing: BGMusic"));
        Run("tap Option.png", "tap SoundOff.png", "tap MusicOff.png");
        Assert.Equal(1, AudioListener.volume);
        Assert.True(Shows("playing: BGMusic"));
        Assert.True(Shows("button SoundOn.png") && Shows("button MusicOn.png"));
        Run("tap Help.png");
        Assert.Equal(GameManager.State.Help, game.GetCurrentState());
        Run("tap Back.png", "tap Back.png");
        Assert.Equal(GameManager.State.MainMenu, game.GetCurrentState());
    }

    /// <summary>
    /// The match keeps the text's two leading spaces, and leaving Help must remove every text line.
    /// </summary>
    [Fact]
    public void HelpShowsItsTextAndGoesBackToOptions()
    {
        Run("tap Option.png", "tap Help.png");
        Assert.True(Shows("text \"  Howdy Partner !"));
        Run("tap Back.png");
        Assert.Equal(GameManager.State.Option, game.GetCurrentState());
        Assert.False(Shows("text"));
    }

    /// <summary>
    /// Back from the pause options goes to MainMenu with exactly one background.jpg line, so a copy
    /// left by the pause screen fails; an Arcade round must show none.
    /// </summary>
    [Fact]
    public void PauseOptionsShowTheMusicStateAndLeaveNoBackgroundBehind()
    {
        Run("tap Option.png", "tap MusicOn.png", "tap Back.png");
        game.ChangeState(GameManager.State.OptionPause);
        Assert.True(Shows("button MusicOff.png"));
        Assert.False(Shows("button MusicOn.png"));
        Run("tap SoundOn.png");
        Assert.Equal(0, AudioListener.volume);
        Run("tap SoundOff.png");
        Assert.Equal(1, AudioListener.volume);
        Assert.True(Shows("button SoundOn.png"));
        Run("tap MusicOff.png");
        Assert.True(Shows("playing: BGMusic") && Shows("button MusicOn.png"));
        Run("tap Back.png");
        Assert.Equal(GameManager.State.MainMenu, game.GetCurrentState());
        Assert.Single(Lines("sprite background.jpg"));
        game.ChangeState(GameManager.State.OptionPause);
        Run("tap Help.png");
        Assert.Equal(GameManager.State.Help, game.GetCurrentState());
        Run("tap Back.png", "tap Back.png");
        Play("Arcade", "Easy", pastGo: false);
        Assert.False(Shows("sprite background.jpg"));
    }

    /// <summary>
    /// Levels is built directly on the test's GameManager, and Exit must remove its floor sprite.
    /// </summary>
    [Fact]
    public void LevelsLeaveNothingBehind()
    {
        var levels = new Levels(game);
        levels.Init();
        levels.Exit();
        Assert.False(Shows("sprite Wood_Floors_by_texturemaker.jpg"));
    }
}
