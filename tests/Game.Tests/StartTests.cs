/*
 * Checks startup: the prefs a first launch writes and a returning player's path to the main menu
 * with the plane preview and top bar. It also covers stepping through the planes with the arrows,
 * and the pause and resume calls sent to analytics. Each test starts the game through StartGame,
 * with a returning player's prefs where needed. Most then wait for login to finish before reading
 * prefs, shared TPCommonManager state and the printed screen events.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
    private const string Returning = "{\"NewPlayer\": 1, \"FirstLogin\": 1, \"PlayerGold\": 5000}";

    [Fact]
    public void AFirstLaunchWritesTheFirstPrefsAndGoesToTheLoadingScreen()
    {
        Host host = StartGame();
        // loginUI opens during startup, before any wait.
        Assert.Contains("[screen opened] loginUI", m_printed);

        host.Execute("wait 3");

        Assert.Equal(1, PlayerPrefs.GetInt("FirstLogin"));
        // A first launch writes FirstLogin and 3000 gold, marks the player as new, and sets level
        // 13 for the guide.
        Assert.Equal(3000, PlayerPrefs.GetInt("PlayerGold"));
        Assert.True(TPCommonManager.s_isNewPlayer);
        Assert.Contains("[screen closed] loginUI", m_printed);
        Assert.Contains("[screen opened] loadUI", m_printed);
        Assert.Equal(13, (int)TPCommonManager.s_level);
    }

    [Fact]
    public void AReturningPlayerReachesTheMainMenuWithThePlaneAndTheTopBar()
    {
        Host host = StartGame(Returning);
        host.Execute("wait 3");

        // Order matters: loginUI closes before mainUI opens, and then the Player preview and the
        // GoldShow top bar follow.
        Assert.Equal(new[] { "[screen opened] loginUI", "[screen closed] loginUI", "[screen opened] mainUI", "[screen opened] Player", "[screen opened] GoldShow" },
            m_printed.GetRange(0, 5).ToArray());
        Assert.False(TPCommonManager.s_isNewPlayer);
        Assert.Equal(5000, (int)TPCommonManager.s_goldCount);
        Assert.Equal("5000", GameObject.Find("UI Root/GoldShow/Top/GoldLabel").GetComponent<UILabel>().text);
        Assert.True(Host.FindActive("Plane101").activeSelf);
        // The top bar slides in from 518 to 440.
        Assert.Equal(440f, GameObject.Find("UI Root/GoldShow/Top").transform.localPosition.y);
        Assert.Empty(m_errors);
    }

    [Fact]
    public void TheArrowsStepThroughThePlanesAndHideAtTheEnds()
    {
        Host host = StartGame(Returning);
        host.Execute("wait 3");
        // On the first plane, 101, the left arrow is hidden.
        Assert.Null(Host.FindActive("LeftBtn"));

        host.Execute("tap UI Root/mainUI/RightBtn");
        Assert.Equal(102, PlayerPrefs.GetInt("MySelectPlaneID"));
        Assert.NotNull(Host.FindActive("Plane102"));
        Assert.Null(Host.FindActive("Plane101"));
        Assert.NotNull(Host.FindActive("LeftBtn"));

        host.Execute("tap RightBtn");
        Assert.Equal(103, (int)TPCommonManager.s_MySelectPlaneId);
        Assert.Null(Host.FindActive("RightBtn"));
        // On the last plane, 103, the right arrow hides and the third page dot switches to the
        // point2 sprite.
        Assert.Equal("point2", GameObject.Find("UI Root/mainUI/Point3").GetComponent<UISprite>().spriteName);

        host.Execute("tap LeftBtn");
        Assert.Equal(102, PlayerPrefs.GetInt("MySelectPlaneID"));
        Assert.Equal("planeInfo0014", GameObject.Find("UI Root/mainUI/PlaneName").GetComponent<UISprite>().spriteName);
        Assert.Empty(m_errors);
    }

    [Fact]
    public void TheAnalyticsReportThePauseAndResumeThatUnityTells()
    {
        // The analytics calls are written to Console, so output is captured for the run, and the
        // old writer is put back even if startup throws.
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            Host host = StartGame(Returning);
            // On a phone Unity tells the scripts once after their start that the game is not paused.
            EngineLoop.Broadcast("OnApplicationPause", false);
            // The Home key pauses the game and then resumes it, producing onPause then onResume.
            host.Execute("key Home");
        }
        finally
        {
            Console.SetOut(console);
        }

        // Keeps the lines starting with the 16-character prefix "Umeng Analytics." and takes the
        // method name from there up to "(". There are two onResume calls before Home: one from
        // startup and one from the broadcast.
        string[] calls = output.ToString().Split('\n').Where(l => l.StartsWith("Umeng Analytics.on")).Select(l => l.Substring(16, l.IndexOf('(') - 16)).ToArray();
        Assert.Equal(new[] { "onResume", "onResume", "onPause", "onResume" }, calls);
    }
}
