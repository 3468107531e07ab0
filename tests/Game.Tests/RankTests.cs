/*
 * Covers the rank screen, the award pop-ups, NetManager calls and the game-over score upload, each
 * against a GameServer started per test. The constructor finds a free loopback port by binding a
 * listener to port 0 and releasing it. It then points both the shared base URL and NetManager at
 * that port. Dispose stops the server and clears the static session id so neither reaches the next
 * test. Upload posts a score and waits 0.1 s so the server has it before the screen asks. Row
 * builds the path of a rank row's child, named PlayerInfo plus the rank.
 */
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

/// <summary>The rank screen, the award pop-ups and NetManager against the server stand-in, started
/// in-process on a free loopback port.</summary>
public class RankTests : GameTest
{
    private const string Returning = "{\"NewPlayer\": 1, \"FirstLogin\": 1, \"MyTopName\": \"Ann\"}";
    private readonly GameServer m_server;

    public RankTests()
    {
        // Port 0 makes the OS pick a free port; stopping the listener at once lets GameServer bind
        // that port.
        TcpListener free = new TcpListener(IPAddress.Loopback, 0);
        free.Start();
        int port = ((IPEndPoint)free.LocalEndpoint).Port;
        free.Stop();
        m_server = new GameServer(port);
        m_server.Start();
        // Upload builds its URL from TPCommonManager.s_loginBaseUrl, while NetManager keeps its
        // own loginBaseUrl, so both are pointed at this server.
        TPCommonManager.s_loginBaseUrl = NetManager.OnGetInstances().loginBaseUrl = "http://127.0.0.1:" + port + "/";
    }

    public override void Dispose()
    {
        m_server.Stop();
        TPCommonManager.s_sid = string.Empty;
        base.Dispose();
    }

    /// <summary>Sends a score as the game over does: ZenviRioOver's form to upload.htm.</summary>
    private static void Upload(Host host, string name, int score)
    {
        // The WWW request is not awaited here; the 0.1 s wait that follows gives it time to reach
        // the server.
        ZenviRioOver over = new ZenviRioOver { m_url = "upload.htm", m_name = name, m_scroe = score, m_playerId = 101 };
        new WWW(TPCommonManager.s_loginBaseUrl + over.TOString(), over.OnGetForm());
        host.Execute("wait 0.1");
    }

    private static string Row(int rank, string child)
    {
        return "UI Root/RankMenu/TopShow/Child/PlayerInfo" + rank + "/" + child;
    }

    [Fact]
    public void TheRankScreenListsTheUploadedScoresInOrderWithThePlayersOwnRow()
    {
        Host host = StartGame(Returning);
        host.Execute("wait 3");
        Upload(host, "Ann", 500);
        Upload(host, "Bob", 1234);

        host.Execute("tap RankBtn");
        host.Execute("wait 0.5");

        // Sorted by score, Bob's 1234 ranks first and Ann's 500 second. The Me marker appears only
        // on the row for Ann, the name saved in prefs.
        Assert.Equal("Bob", GameObject.Find(Row(1, "Name")).GetComponent<UILabel>().text);
        Assert.Equal("Ann", GameObject.Find(Row(2, "Name")).GetComponent<UILabel>().text);
        Assert.NotNull(GameObject.Find(Row(2, "Me")));
        Assert.Null(GameObject.Find(Row(1, "Me")));
        Assert.Equal("Command", GameObject.Find("UI Root/RankMenu/GroupName").GetComponent<UILabel>().text);
        host.Execute("tap BackBtn");
        // The first five printed lines come from startup, which had already opened mainUI once, so
        // only the lines after them count as the return.
        Assert.Contains("[screen opened] mainUI", m_printed.GetRange(5, m_printed.Count - 5));
        Assert.Empty(m_errors);
    }

    [Fact]
    public void MoreRowsComeFiveAtATimeWhenThePanelSpringsBack()
    {
        Host host = StartGame("{\"NewPlayer\": 1, \"FirstLogin\": 1}");
        host.Execute("wait 3");
        // 27 scores from 999 down to 973, so P1 ranks first and each Pn ranks n.
        for (int i = 1; i <= 27; i++)
            Upload(host, "P" + i, 1000 - i);
        host.Execute("tap RankBtn");
        host.Execute("wait 0.5");
        // The first load shows 20 rows.
        Assert.NotNull(GameObject.Find(Row(20, "Name")));
        Assert.Null(GameObject.Find(Row(21, "Name")));

        // Adding a SpringPanel to the list is what the screen takes as a spring back, and it loads
        // five more rows. That gives rows up to 25 and none at 26, even though 27 scores exist.
        GameObject.Find("UI Root/RankMenu/TopShow").AddComponent<SpringPanel>();
        host.Execute("wait 0.5");

        Assert.Equal("P25", GameObject.Find(Row(25, "Name")).GetComponent<UILabel>().text);
        Assert.Null(GameObject.Find(Row(26, "Name")));
        Assert.Empty(m_errors);
    }

    [Fact]
    public void APlayerPastGroupFiftySeesOnlyTheirOwnRowAfterTheHeroList()
    {
        Host host = StartGame(Returning);
        host.Execute("wait 3");
        for (int i = 1; i <= 26; i++)
            Upload(host, "P" + i, 1000 - i);
        host.Execute("tap RankBtn");
        host.Execute("wait 0.5");
        // Past the 5000th score the server ranks the player in the reserve group 51.
        TPCommonManager.s_loginPara.playerRank = new TPRankInfo { groupId = 51, rank = 3, name = "Ann", planeId = 101, score = 5 };
        host.Execute("tap HeroTopBtn");
        host.Execute("wait 0.5");
        host.Execute("tap MyTopBtn");

        GameObject.Find("UI Root/RankMenu/TopShow").AddComponent<SpringPanel>();
        host.Execute("wait 0.5");

        // In group 51 the player's own list holds only their row, at rank 3, and springing back
        // loads nothing past row 20.
        Assert.Equal("Ann", GameObject.Find(Row(3, "Name")).GetComponent<UILabel>().text);
        Assert.Null(GameObject.Find(Row(21, "Name")));
        Assert.Empty(m_errors);
    }

    [Fact]
    public void WithTheServerStoppedTheRankScreenShowsTheFailureAndBackStillWorks()
    {
        // Stopped before the game starts, so every request in this run fails to connect.
        m_server.Stop();
        Host host = StartGame(Returning);
        host.Execute("wait 3");

        host.Execute("tap RankBtn");
        host.Execute("wait 0.1");

        Assert.Equal("Unable to connect \nto the network！", GameObject.Find("UI Root/Anchor/ReminderShow(Clone)/Label").GetComponent<UILabel>().text);
        host.Execute("tap BackBtn");
        Assert.NotNull(GameObject.Find("UI Root/mainUI"));
    }

    [Fact]
    public void TheAwardPopUpsCreditTheServersTotalsAndOkReturnsToTheMainMenu()
    {
        Host host = StartGame(Returning);
        host.Execute("wait 3");
        Upload(host, "Ann", 900);
        TPCommonManager.s_userName = "Ann";
        TPCommonManager.s_loginPara = new TPLoginPara { ladderRank = new TPRankInfo { groupId = 1 } };
        // The player holds what the server's new account holds: nothing.
        TPCommonManager.s_goldCount = 0;
        TPCommonManager.s_diamondCount = 0;

        // Nothing in the game opens AWARDUI (see the report): it is opened here as the UI manager does.
        TPCommonManager.s_ZenviRioManager.OnCreateUI(E_UIType.AWARDUI);
        host.Execute("wait 0.1");
        // With both totals zeroed, the ladder award brings diamonds to 51 and bombs to 1. Row 1
        // shows the 51 and row 2 the prop0005 sprite.
        Assert.Equal(51, (int)TPCommonManager.s_diamondCount);
        Assert.Equal("51", GameObject.Find("UI Root/LadderAwardUI/Award/Row1/Num").GetComponent<UILabel>().text);
        Assert.Equal("prop0005", GameObject.Find("UI Root/LadderAwardUI/Award/Row2/Image").GetComponent<UISprite>().spriteName);
        Assert.Equal(1, TPCommonManager.s_itemBomb.itemNumber);

        // TPTopAward is built by hand, with the OK button, the award parent and two rows of Count,
        // Label and Name children that it writes into.
        GameObject top = new GameObject("Main");
        TPTopAward award = top.AddComponent<TPTopAward>();
        award.m_okBtn = new GameObject("OK");
        award.m_awardObj = new GameObject("Award");
        for (int i = 0; i < 2; i++)
        {
            GameObject row = new GameObject("Row" + i);
            row.transform.parent = award.m_awardObj.transform;
            new GameObject("Count").transform.parent = row.transform;
            new GameObject("Label").AddComponent<UILabel>().transform.parent = row.transform;
            new GameObject("Name").AddComponent<UISprite>().transform.parent = row.transform;
        }
        host.Execute("wait 0.1");
        // Only the gold is new since the ladder award: it alone is shown, in the first slot.
        Assert.Equal(1000, (int)TPCommonManager.s_goldCount);
        Assert.Equal("prop0007", GameObject.Find("Award/Row0/Name").GetComponent<UISprite>().spriteName);
        // The unused second slot's sprite stays empty.
        Assert.Equal(string.Empty, GameObject.Find("Award/Row1/Name").GetComponent<UISprite>().spriteName);

        host.Execute("tap UI Root/LadderAwardUI/OKBtn");
        host.Execute("wait 1");
        Assert.Null(GameObject.Find("UI Root/LadderAwardUI"));
        Assert.NotNull(GameObject.Find("UI Root/mainUI"));
        Assert.Empty(m_errors);
    }

    [Fact]
    public void EachNetManagerCallFillsItsFieldFromTheServer()
    {
        Host host = StartGame(Returning);
        host.Execute("wait 3");
        // The score goes up under the name "7" so that the login below, for user id 7, reports 900
        // as the best score and rank 1.
        Upload(host, "7", 900);
        NetManager net = NetManager.OnGetInstances();
        MonoBehaviour runner = TPCommonManager.s_ZenviRioManager;
        // The session id 5 differs from the login's sid 1, so the logged URL shows which one the
        // upgrade request carries.
        TPCommonManager.s_sid = "5";

        // The three coroutines start in the same frame on the game's manager, and the 0.1 s wait
        // lets all of them finish before the fields are read.
        runner.StartCoroutine(net.OnLogin(new TPLoginInfo { m_userId = 7, m_sid = "1" }));
        runner.StartCoroutine(net.MyPlaneBuy(103));
        runner.StartCoroutine(net.MyPlaneUpgrade(7, 101));
        host.Execute("wait 0.1");

        Assert.Equal(900, TPCommonManager.s_loginPara.historyMaxScore);
        Assert.Equal(1, TPCommonManager.s_loginPara.playerRank.rank);
        Assert.Equal(1, TPCommonManager.s_loginPara.isGrantRankAward);
        // No gold or diamonds held yet: both are refused, with the plane's stats at its level.
        Assert.Equal(0, TPCommonManager.s_planeBuy.result);
        Assert.Equal(3600, TPCommonManager.s_planeBuy.fire);
        Assert.Equal(0, TPCommonManager.s_planeUpgrade.result);
        Assert.Equal(2000, TPCommonManager.s_planeUpgrade.fire);
        // The upgrade goes out under the player's session.
        Assert.Contains(TPCommonManager.s_loginBaseUrl + "fj/upPlane.htm?playerId=7&sid=5&c=1&pType=1&planeId=101", m_log);
        Assert.Empty(m_errors);
    }

    [Fact]
    public void AReturningPlayersBetterScoreGoesUpUnderTheSavedName()
    {
        Host host = StartGame(Returning);
        host.Execute("wait 3");
        Upload(host, "Ann", 10);
        host.Execute("tap UpgradeBtn");
        host.Execute("tap BeginBtn");
        host.Execute("wait 4");
        // Set after the fight has started, so the game over sends 500, better than the 10 uploaded
        // earlier.
        TPCommonManager.s_scores = 500;

        TPFightingUI.fightUI.OnSendMsgOfGameOver();
        host.Execute("wait 0.5");

        Assert.Contains("[screen opened] GameEndUI", m_printed);
        Assert.DoesNotContain("[screen opened] InputNameUI", m_printed);
        Assert.Equal((int)TPCommonManager.s_scores, PlayerPrefs.GetInt("UserMaxScore"));
    }
}
