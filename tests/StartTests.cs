/*
 * Checks game start-up and the camera shake on the shared GameTest setup. The first test feeds a
 * wait, screen and fly script through Console.SetIn to Host.Main and reads the output back with
 * Said. The second calls ShakeCamera and then steps frames to watch the camera's local x.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
    [Fact]
    public void StartCommandShowsTheMainMenuAndItsBanner()
    {
        Assert.Equal(1.4f, game.uiScale.x, 4);
        Assert.Equal(1.4f, game.uiScale.y, 4);
        // The commands are read from this reader in place of the console, so the test needs no
        // typed input.
        Console.SetIn(new StringReader("wait 1\nscreen\nfly\n"));
        Host.Main(new string[0]);
        string said = Said();
        foreach (string button in new[] { "NewGame.png", "Option.png", "MoreGames.png", "heyzap_button.png", "leaderboardbtn.png", "Exit.png" })
            Assert.Contains("button " + button, said);
        Assert.Contains("sprite background.jpg at 0,0 size 1024x768", said);
        Assert.Contains("RevMob: session started", said);
        Assert.Same(game.gameObject, game.advertisements.gameObject);
        Assert.Contains("AppLovin: banner shown", said);
        Assert.Contains(Host.Usage, said);
        Assert.DoesNotContain("error", said);
    }

    [Fact]
    public void CameraShakeSwingsAndComesBack()
    {
        Transform camera = Camera.main.transform;
        float start = camera.localPosition.x, widest = 0;
        game.ShakeCamera();
        for (int i = 0; i < 15; i++)
        {
            Frame();
            widest = Math.Max(widest, Math.Abs(camera.localPosition.x - start));
        }
        // Within 15 frames the camera must swing more than 0.3 units away, and it must not have
        // settled yet.
        Assert.True(widest > 0.3f);
        Assert.NotEqual(start, camera.localPosition.x);
        host.Wait(0.25f);
        Assert.Equal(start, camera.localPosition.x);
        // A second shake started before the first has finished must still return the camera to the
        // same start.
        game.ShakeCamera();
        host.Wait(0.1f);
        game.ShakeCamera();
        host.Wait(0.5f);
        Assert.Equal(start, camera.localPosition.x);
    }
}
