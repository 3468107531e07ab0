/*
 * Drives a returning player's main menu through upgrades, purchases, screen round trips, settings
 * and the quit dialog. Results are checked in saved prefs, shared TPCommonManager state and the
 * Host's printed screen events. Menu starts the game with prefs JSON and waits for the menu. Run
 * feeds '|'-separated commands with a short wait after each. AndroidJavaObject.answerPaid decides
 * whether a purchase comes back paid; Dispose clears it because it is static and would carry into
 * the next test.
 */
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
    /// <summary>
    /// 5000 gold covers two upgrades of the first stat (300 then 350), and it is the amount that
    /// must stay untouched after every unpaid purchase.
    /// </summary>
    private const string Returning = "{\"NewPlayer\": 1, \"FirstLogin\": 1, \"PlayerGold\": 5000}";

    private Host Menu(string prefs = Returning)
    {
        Host host = StartGame(prefs);
        // Three seconds is enough for a returning player to get through login to the main menu, as
        // StartTests checks.
        host.Execute("wait 3");
        return host;
    }

    /// <summary>Runs player commands split by '|'; "open X" opens a screen as the game's code does.</summary>
    private static void Run(Host host, string steps)
    {
        foreach (string step in steps.Split('|'))
        {
            // The text after "open " must be an E_UIType member name; any other name makes
            // Enum.Parse throw and the test fails.
            if (step.StartsWith("open "))
                TPCommonManager.s_ZenviRioManager.OnCreateUI((E_UIType)System.Enum.Parse(typeof(E_UIType), step.Substring(5)));
            else
                host.Execute(step);
            // Every step is followed by 0.1 s, so the screen or purchase it triggers has settled
            // before the next command runs.
            host.Execute("wait 0.1");
        }
    }

    public override void Dispose()
    {
        AndroidJavaObject.answerPaid = false;
        base.Dispose();
    }

    [Fact]
    public void AnUpgradePaysTheTablesPriceAndSavesTheLevel()
    {
        Host host = Menu();
        // Two Up1 taps cost 300 then 350: the level string becomes "2,0,0,0" and gold drops to
        // 4350. The next price then reads "X 400" and the stat value 2200.
        Run(host, "tap UpgradeBtn|tap Up1|tap Up1");

        Assert.Equal("2,0,0,0", PlayerPrefs.GetString("MyPlane101"));
        Assert.Equal(5000 - 300 - 350, PlayerPrefs.GetInt("PlayerGold"));
        Assert.Equal("4350", GameObject.Find("UI Root/GoldShow/Top/GoldLabel").GetComponent<UILabel>().text);
        Assert.Equal("X 400", GameObject.Find("UI Root/UpMenu/Stat1/GoldShow/Price").GetComponent<UILabel>().text);
        Assert.Equal("2200", GameObject.Find("UI Root/UpMenu/Stat1/Value").GetComponent<UILabel>().text);

        Run(host, "tap BeginBtn");
        Assert.Contains("[screen opened] loadUI", m_printed);
        Assert.Empty(m_errors);
    }

    private static string Digits(string name)
    {
        Transform digits = GameObject.Find("UI Root/GoldShow/Top/" + name).transform;
        string text = "";
        // Each digit object's name holds its digit after a two-character prefix, so joining the
        // names from the third character on, in child order, rebuilds the number shown.
        for (int i = 0; i < digits.childCount; i++)
            text += digits.GetChild(i).name.Substring(2);
        return text;
    }

    [Fact]
    public void TheTopBarsDigitsFollowTheGoldAndDiamonds()
    {
        Host host = Menu();
        Run(host, "tap UpgradeBtn|tap Up1");
        // One upgrade from 5000 costs 300, leaving 4700.
        Assert.Equal("4700", Digits("Gold"));

        TPCommonManager.s_diamondCount = 51;
        // Changing the count alone does not redraw the bar; this call passes both totals in, and
        // the digits are read after a short wait.
        TPTopUI.ShowGoldAndDiamond(TPCommonManager.s_goldCount, TPCommonManager.s_diamondCount, 2);
        host.Execute("wait 0.1");
        Assert.Equal("51", Digits("Diamond"));
        Assert.Empty(m_errors);
    }

    [Fact]
    public void TooLittleGoldOpensTheGoldSupplyAndChangesNothing()
    {
        Host host = Menu("{\"NewPlayer\": 1, \"FirstLogin\": 1, \"PlayerGold\": 0}");
        Run(host, "tap UpgradeBtn|tap Up1");

        // With 0 gold the first upgrade can't be paid, so the gold supply dialog opens and neither
        // the level string nor the gold changes.
        Assert.Contains("[screen opened] GoldSupplyUI", m_printed);
        Assert.Equal("0,0,0,0", PlayerPrefs.GetString("MyPlane101"));
        Assert.Equal(0, PlayerPrefs.GetInt("PlayerGold"));

        // The dialog's shop button leaves for the gold shop, whose back button returns here.
        Run(host, "tap BuyBtn|tap UI Root/buyGoldUI/BackBtn");
        Assert.NotNull(GameObject.Find("UI Root/UpMenu"));
        Assert.Empty(m_errors);
    }

    [Theory]
    [InlineData("tap RightBtn|tap ClassicStartBtn|tap OkBtn")]
    [InlineData("tap AddGold|wait 1|tap Gold15000")]
    [InlineData("tap TyrantBtn|tap SupplyOkBtn")]
    [InlineData("tap UpgradeBtn|tap MaxUp1")]
    [InlineData("tap EveryDayUI(Clone)/ok")]
    public void EveryPurchaseAnswersUnpaidAndGrantsNothing(string steps)
    {
        Host host = Menu();
        Run(host, steps);

        // Every path reaches a purchase request, and with answerPaid false a line starting
        // "cancel;" is logged. Gold, the first plane's levels, the second plane and the pay flag
        // must then all be as before.
        Assert.Contains(m_log, line => line.StartsWith("cancel;"));
        Assert.Equal(5000, PlayerPrefs.GetInt("PlayerGold"));
        Assert.Equal("0,0,0,0", PlayerPrefs.GetString("MyPlane101"));
        Assert.False(PlayerPrefs.HasKey("MyPlane102"));
        Assert.False(TPCommonManager.s_isPayObject);
        Assert.Empty(m_errors);
    }

    [Theory]
    [InlineData("tap RightBtn|tap ClassicStartBtn|tap OkBtn", "MyPlane102", 5, 3)]
    [InlineData("open TYRANTMENU|tap BuyBtn2", "MyPlane103", 10, 4)]
    public void APaidAnswerGrantsThePlaneBombsAndWingman(string steps, string plane, int bombs, int wingman)
    {
        Host host = Menu();
        // Set once the menu is up, so the answer applies to the purchase the steps trigger.
        AndroidJavaObject.answerPaid = true;
        Run(host, steps);

        // The bought plane gets a fresh level string. Each case pairs its plane with the bomb
        // count it grants and the index of the wingman it grants.
        Assert.Equal("0,0,0,0", PlayerPrefs.GetString(plane));
        Assert.Equal(bombs, TPCommonManager.s_itemBomb.itemNumber);
        Assert.Equal(1, TPCommonManager.s_wingmanInfo[wingman].isOwn);
        Assert.Null(GameObject.Find("BuyPlaneUI(Clone)"));
        Assert.Empty(m_errors);
    }

    [Theory]
    [InlineData("BossStartBtn", "BossUI", "UI Root/BossUI/BackBtn")]
    [InlineData("RankBtn", "RankMenu", "UI Root/RankMenu/BackBtn")]
    [InlineData("SettingsBtn", "setUI", "UI Root/setUI/BackBtn/backBtn")]
    [InlineData("AddGold", "buyGoldUI", "UI Root/buyGoldUI/BackBtn")]
    public void AScreenFromTheMainMenuOpensAndGoesBack(string button, string screen, string back)
    {
        Host host = Menu();
        // Clearing the startup lines first means the opened and closed checks see only this
        // screen's round trip.
        m_printed.Clear();
        Run(host, "tap " + button + "|wait 1");
        Assert.Contains("[screen opened] " + screen, m_printed);

        Run(host, "tap " + back + "|wait 1");
        Assert.Contains("[screen closed] " + screen, m_printed);
        Assert.NotNull(GameObject.Find("UI Root/mainUI"));
        Assert.Empty(m_errors);
    }

    [Fact]
    public void SettingsSwitchTheMusicOpenTheLinksAndLogOutThroughTheLoginScreen()
    {
        Host host = Menu();
        AudioSource music = GameObject.Find("UI Root").GetComponent<AudioSource>();
        // musicCotrol is saved as 1 when music is switched off and -1 when it is back on, and the
        // AudioSource on UI Root stops and plays to match.
        Run(host, "tap SettingsBtn|wait 0.5|tap musicCotrol");
        Assert.Equal(1, PlayerPrefs.GetInt("musicCotrol"));
        Assert.False(music.isPlaying);
        Run(host, "tap musicCotrol");
        Assert.Equal(-1, PlayerPrefs.GetInt("musicCotrol"));
        Assert.True(music.isPlaying);

        Run(host, "tap aboutBtn");
        // aboutBtn moves the About panel to x = -560.
        Assert.Equal(-560f, GameObject.Find("UI Root/setUI/main/About").transform.localPosition.x);

        Run(host, "tap serviceBtn|tap UI Root/GoogleShowUI/backBtn");
        Assert.Contains("[screen opened] GoogleShowUI", m_printed);
        Assert.NotNull(GameObject.Find("UI Root/setUI"));

        m_printed.Clear();
        // Logging out passes through loginUI again before mainUI, so loginUI's index must lie
        // between 0 and mainUI's index. A missing mainUI gives -1 as the upper bound and fails the
        // check.
        Run(host, "wait 0.5|tap logoutBtn|wait 3");
        Assert.Equal(1, PlayerPrefs.GetInt("LoginOut"));
        Assert.InRange(m_printed.IndexOf("[screen opened] loginUI"), 0, m_printed.IndexOf("[screen opened] mainUI"));
        Assert.Empty(m_errors);
    }

    [Fact]
    public void ALogoutLeavesNoPlanePreviewBesideTheMenus()
    {
        Host host = Menu();
        Run(host, "tap SettingsBtn|wait 0.5|tap logoutBtn|wait 3|tap UpgradeBtn|wait 1");

        // After logout and then the upgrade screen, Host.FindActive must find nothing named
        // Player.
        Assert.Null(Host.FindActive("Player"));
        Assert.Empty(m_errors);
    }

    [Fact]
    public void EscapeOpensTheQuitDialogWhoseOkQuits()
    {
        Host host = Menu();
        int raised = 0;
        // Counts EventQuit raises during the first Escape only; the handler is detached right
        // after, so later steps are not counted.
        TPUIManager.DelegateQuit count = () => raised++;
        TPUIManager.EventQuit += count;
        Run(host, "key Escape");
        TPUIManager.EventQuit -= count;
        Assert.Equal(1, raised);
        Assert.Contains("[screen opened] QuitUI", m_printed);

        Run(host, "tap QuitUI/cancel");
        Assert.Contains("[screen closed] QuitUI", m_printed);

        Run(host, "key Escape");
        // The test expects Execute to return false for the ok tap, its sign that the dialog's ok
        // quits the game.
        Assert.False(host.Execute("tap QuitUI/ok"));
        Assert.Empty(m_errors);
    }
}
