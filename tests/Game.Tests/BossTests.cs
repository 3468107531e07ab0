/*
 * Runs the game through its boss mode. Each test starts the game from a JSON of saved preferences,
 * steps it with host commands ("wait" seconds, "tap" a named object), and then checks the loaded
 * level, saved counts, boss health, behaviour-tree names or end-screen payouts. Prefs builds the
 * saved state, BossFight walks from the main menu into a fight, and Bar and Part read the health
 * slider and one boss part. Most tests end by requiring that nothing was logged as an error during
 * the run.
 */
using UnityEngine;
using Xunit;

public class BossTests : GameTest
{
    /// <summary>
    /// A returning player with 5000 gold, the given boss count, and a last login daysAgo days back,
    /// written as yyyyMMdd from the local clock. daysAgo 0 stamps today, so the login does not top
    /// up the count.
    /// </summary>
    private static string Prefs(int count, int daysAgo = 0)
    {
        string last = System.DateTime.Now.AddDays(-daysAgo).ToString("yyyyMMdd");
        return "{\"NewPlayer\": 1, \"FirstLogin\": 1, \"PlayerGold\": 5000, \"MyPlane101\": \"0,0,0,0\", \"BossCount\": " + count + ", \"LastTimeLogin\": \"" + last + "\"}";
    }

    /// <summary>From the main menu to the boss screen, paged right so many times, then into the fight.</summary>
    private Host BossFight(int page, int count = 3)
    {
        Host host = StartGame(Prefs(count));
        host.Execute("wait 3");
        host.Execute("tap BossStartBtn");
        host.Execute("wait 1");
        // Each rightBtn tap pages once. As the data of the first test shows, page 0 leads to Boss1
        // on level 9 and page 1 to Boss2 on level 10.
        for (int i = 0; i < page; i++)
        {
            host.Execute("tap rightBtn");
            host.Execute("wait 0.5");
        }
        host.Execute("tap threatBtn");
        host.Execute("wait 4");
        return host;
    }

    /// <summary>
    /// The fight screen's health slider. Tests compare it with the boss's blood over its full
    /// health: 1400 for Boss1, 2000 for Boss2.
    /// </summary>
    private static float Bar()
    {
        return GameObject.Find("UI Root/FightUI/Top/blood").GetComponent<UISlider>().sliderValue;
    }

    /// <summary>
    /// Parts hang under a child named Parts. A name that is not there makes Find return null, so
    /// GetComponent then throws.
    /// </summary>
    private static TPBossSubPlane Part(TPBossPlane boss, string name)
    {
        return boss.transform.Find("Parts/" + name).GetComponent<TPBossSubPlane>();
    }

    [Theory]
    [InlineData(0, 9, "Boss1")]
    [InlineData(1, 10, "Boss2")]
    public void ThreatSpendsABossCountAndLoadsTheLevelOfThePagedBoss(int page, int level, string boss)
    {
        // The fight starts from 3 counts, so one threat leaves 2, both in memory and in the saved
        // prefs.
        BossFight(page);

        Assert.Equal(level, Application.loadedLevel);
        Assert.Equal(2, PlayerPrefs.GetInt("BossCount"));
        Assert.Equal(2, TPCommonManager.s_bossStyleCount);
        Assert.NotNull(GameObject.Find("Create/" + boss));
        Assert.Empty(m_errors);
    }

    [Theory]
    [InlineData(1, 0, 5)]
    [InlineData(0, 2, 2)]
    public void TheLoginGivesFiveBossCountsOnANewDay(int daysAgo, int count, int expected)
    {
        // With the last login a day back, a count of 0 becomes 5. With today's date, the stored 2
        // is kept unchanged.
        StartGame(Prefs(count, daysAgo));

        Assert.Equal(expected, TPCommonManager.s_bossStyleCount);
        Assert.Equal(expected, PlayerPrefs.GetInt("BossCount"));
    }

    [Fact]
    public void AFirstLaunchSavesTheBossCountItGives()
    {
        // An empty JSON holds no saved values at all, yet the game still arrives at 5 and writes
        // it back.
        StartGame("{}");

        Assert.Equal(5, TPCommonManager.s_bossStyleCount);
        Assert.Equal(5, PlayerPrefs.GetInt("BossCount"));
    }

    [Fact]
    public void ADragLeftBetweenPagesShowsItsBossOnADeviceWithADecimalComma()
    {
        Host host = StartGame(Prefs(3));
        host.Execute("wait 3");
        host.Execute("tap BossStartBtn");
        host.Execute("wait 1");
        // The scroll target of -200.5 lies between two pages and is set while the decimal-comma
        // setting is in force. The drag must still settle on the boss whose name sprite is
        // BossFight009.
        OnADecimalCommaDevice(() =>
        {
            GameObject.Find("UI Root/BossUI/Scroll").GetComponent<SpringPanel>().target = new Vector3(-200.5f, 0, 0);
            host.Execute("wait 0.5");
        });

        Assert.Equal("BossFight009", GameObject.Find("UI Root/BossUI/BossName").GetComponent<UISprite>().spriteName);
        Assert.Empty(m_errors);
    }

    /// <summary>The parts, 400, 400 and 600 strong, are cleared in order; then one is hit for 100.</summary>
    [Theory]
    [InlineData("Left", 0, false, 1300, "Show")]
    [InlineData("Right", 0, false, 1400, "Show")]
    [InlineData("Left", 0, true, 1400, "Show")]
    [InlineData("Right", 1, false, 900, "Phase2")]
    [InlineData("Core", 1, false, 1000, "Phase2")]
    [InlineData("Core", 2, false, 500, "Phase3")]
    public void APartTakesDamageOnlyInItsOwnPhaseAndClearingAPhaseSwitchesTheTree(string part, int cleared, bool unMatched, int blood, string tree)
    {
        BossFight(0);
        TPBossPlane boss = GameObject.Find("Create/Boss1").GetComponent<TPBossPlane>();
        string[] order = { "Left", "Right", "Core" };
        // Clearing a part hits it for its whole m_blood. With Left cleared the boss is at 1400 -
        // 400 = 1000, so a 100 hit on Right gives 900, while Core, still out of phase, leaves
        // 1000. With two parts cleared: 600 - 100 = 500.
        for (int i = 0; i < cleared; i++)
            Part(boss, order[i]).OnHittedByPlane(Part(boss, order[i]).m_blood);
        // A fresh node is run on the chosen part alone. With m_unMatched true, the 100 hit on Left
        // is expected to do nothing, and 1400 stays.
        TPUnMatchedBehaviour node = new GameObject().AddComponent<TPUnMatchedBehaviour>();
        node.m_planes = new TPEnemyPlane[] { Part(boss, part) };
        node.m_unMatched = unMatched;
        node.Execute();

        Part(boss, part).OnHittedByPlane(100);

        Assert.Equal(blood, boss.m_blood);
        // 1300 gives a bar of 0.929, compared to three places.
        Assert.Equal(blood / 1400f, Bar(), 3);
        Assert.Equal(tree, boss.m_behaviour_temp.name);
        Assert.Empty(m_errors);
    }

    /// <summary>A part with a destroy effect is hit again while the effect plays before it goes.</summary>
    [Fact]
    public void APartHitDuringItsDeathEffectCostsTheBossItsHealthOnce()
    {
        Host host = BossFight(0);
        TPBossPlane boss = GameObject.Find("Create/Boss1").GetComponent<TPBossPlane>();
        // Giving Left the explosion prefab as its destroy effect keeps it around while the effect
        // plays, so the second hit lands during it.
        Part(boss, "Left").m_effectOfDestroy = (GameObject)Resources.Load("Prefabs/Effect/Explode");

        Part(boss, "Left").OnHittedByPlane(400);
        Part(boss, "Left").OnHittedByPlane(100);
        // Only the first 400 counts (1400 - 400 = 1000), and the tree stays on Show until the
        // effect is over.
        Assert.Equal(1000, boss.m_blood);
        Assert.Equal("Show", boss.m_behaviour_temp.name);
        // A second later the tree is Phase2 and no first-phase part is counted.
        host.Execute("wait 1");

        Assert.Equal("Phase2", boss.m_behaviour_temp.name);
        Assert.Equal(0, boss.m_firstPhaseOfSubPlanesNum);
        Assert.Empty(m_errors);
    }

    /// <summary>Phase 2 wanders the boss within 40 of where it stood, also when its parent is offset.</summary>
    [Fact]
    public void TheSecondPhaseWandersNearItsPlaceUnderAnOffsetParent()
    {
        Host host = BossFight(0);
        TPBossPlane boss = GameObject.Find("Create/Boss1").GetComponent<TPBossPlane>();
        // The parent moves to x 500 while the check reads localPosition, so the wander must stay
        // near the boss's place relative to that parent, not near a world point.
        GameObject.Find("Create").transform.position = new Vector3(500, 0, 0);
        float x = boss.transform.localPosition.x;

        Part(boss, "Left").OnHittedByPlane(400);
        for (int i = 0; i < 10; i++)
        {
            host.Execute("wait 0.5");
            // Allows 41 either side of the start, 1 more than the 40 in the summary, checked every
            // half second for 5 seconds.
            Assert.InRange(boss.transform.localPosition.x, x - 41, x + 41);
        }
        Assert.Equal("Phase2", boss.m_behaviour_temp.name);
    }

    [Theory]
    [InlineData(3, "playAgain", "loadUI", 1)]
    [InlineData(1, "playAgain", "ReminderShow", 0)]
    [InlineData(3, "backBtn", "BossUI", 2)]
    public void KillingTheBossOpensTheEndScreenWithItsAwardWhoseButtonsPlayAgainOrGoBack(int count, string button, string opened, int left)
    {
        // From 3 counts the fight spends one; play again spends another (1 left) and opens loadUI.
        // With 1 count the fight leaves 0, so play again opens ReminderShow instead. Going back
        // keeps 2.
        Host host = BossFight(0, count);
        TPBossPlane boss = GameObject.Find("Create/Boss1").GetComponent<TPBossPlane>();
        foreach (string part in new[] { "Left", "Right", "Core" })
            Part(boss, part).OnHittedByPlane(1000);
        Assert.Equal(0f, Bar());
        host.Execute("wait 10");

        Assert.Contains("[screen opened] BossEndUI", m_printed);
        Assert.True(int.Parse(GameObject.Find("UI Root/FightUI/TopLeft/scores").GetComponent<UILabel>().text) > 5000);
        // 500 is the level-9, three-star award, as listed in the data of
        // TheEndScreenPaysTheAwardOfTheBossAndStars.
        Assert.Equal(5000 + 500, PlayerPrefs.GetInt("PlayerGold"));

        // Cleared so that the next Contains sees only the screen the button opens.
        m_printed.Clear();
        host.Execute("tap " + button);
        host.Execute("wait 2");
        Assert.Contains("[screen opened] " + opened, m_printed);
        Assert.Equal(left, PlayerPrefs.GetInt("BossCount"));
        Assert.Empty(m_errors);
    }

    [Fact]
    public void PlayAgainStartsTheNextFightFromAFreshScore()
    {
        Host host = BossFight(0);
        TPBossPlane boss = GameObject.Find("Create/Boss1").GetComponent<TPBossPlane>();
        foreach (string part in new[] { "Left", "Right", "Core" })
            Part(boss, part).OnHittedByPlane(1000);
        host.Execute("wait 10");

        host.Execute("tap playAgain");
        host.Execute("wait 6");
        // The won fight pushed the score above 5000, so this checks that the score label is reset
        // for the new fight.
        Assert.Equal("0", GameObject.Find("UI Root/FightUI/TopLeft/scores").GetComponent<UILabel>().text);
        Assert.Empty(m_errors);
    }

    /// <summary>Boss 1 to 4 are levels 9 to 12; the stars are the lives left.</summary>
    [Theory]
    [InlineData(9, 3, 500, 3)]
    [InlineData(9, 1, 300, 1)]
    [InlineData(10, 2, 650, 2)]
    [InlineData(12, 3, 1600, 3)]
    [InlineData(9, 0, 0, 0)]
    public void TheEndScreenPaysTheAwardOfTheBossAndStars(int level, int lives, int gold, int stars)
    {
        Host host = StartGame(Prefs(3));
        host.Execute("wait 3");
        // Level and lives are set directly, without fighting, and the end screen is opened by
        // hand.
        TPCommonManager.s_level = level;
        TPCommonManager.s_playerOfLive = lives;

        // Per the data: level 9 pays 500 for 3 lives and 300 for 1, level 10 pays 650 for 2, level
        // 12 pays 1600 for 3, and 0 lives pay nothing.
        TPCommonManager.s_ZenviRioManager.OnCreateUI(E_UIType.BOSSENDUI);
        host.Execute("wait 0.1");

        Assert.Equal(5000 + gold, PlayerPrefs.GetInt("PlayerGold"));
        // Stars are counted as BossFight004 sprites under the end screen. award1 is shown only
        // when at least one star is won.
        Assert.Equal(stars, System.Array.FindAll(GameObject.Find("UI Root/BossEndUI").GetComponentsInChildren<UISprite>(), s => s.spriteName == "BossFight004").Length);
        Assert.Equal(stars > 0, GameObject.Find("UI Root/BossEndUI").transform.Find("award1").gameObject.activeSelf);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void TheSingleBodyBossLosesBloodOnATimerUnlessUnmatched(bool unMatched)
    {
        Host host = BossFight(1);
        TPBossPlaneForEntirety boss = GameObject.Find("Create/Boss2").GetComponent<TPBossPlaneForEntirety>();
        // The player's weapon is closed so that its bullets do not change the blood being
        // measured.
        GameObject.Find("FightCamera/TPPlayerManager/Player").GetComponent<TPPlayerPlane>().ClosePlayerWeapon();
        host.Execute("wait 1");
        // When the node marks the boss unmatched, both the 1000 hit and the timer are expected to
        // leave the blood unchanged.
        TPUnmatchedForWholePlaneBehaviour node = new GameObject().AddComponent<TPUnmatchedForWholePlaneBehaviour>();
        node.m_tpBossPlaneForEntirety = boss;
        node.m_isUnMatched = unMatched;
        node.Execute();
        int before = boss.m_blood;

        boss.OnHittedByPlane(1000);
        host.Execute("wait 25");

        // Past 20 s, 1% of the 2000 goes every second.
        int lost = before - boss.m_blood;
        // A matched boss loses the 1000 plus timer ticks of 20 each, so the loss is over 1000 and
        // a multiple of 20, and the boss moves to its second phase.
        Assert.True(unMatched ? lost == 0 : lost > 1000 && lost % 20 == 0);
        Assert.Equal(unMatched ? E_TYPEOFBOSSSTATUS.FIRSTPHASE : E_TYPEOFBOSSSTATUS.SECONDPHASE, boss.m_status);
        Assert.Equal(boss.m_blood / 2000f, Bar(), 3);
        Assert.Empty(m_errors);
    }
}
