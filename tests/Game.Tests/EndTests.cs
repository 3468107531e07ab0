/*
 * Plays whole sessions through a Host to check how a fight ends: bombs, the skill button, deaths
 * that lead to a respawn, a revive or game over, name entry with its upload, the end screen, and
 * pause. Fight resets player data and starts a returning player from the upgrade screen. Run, Die,
 * Player and Text then act on the live scene or read it by object path. The constructor points the
 * login URL at a port where no server listens, so uploads fail, and Dispose restores that URL and
 * the TPCommonManager statics the tests most often set. Tests assert on the screens logged in
 * m_printed, on requests in m_log, and on m_errors staying empty.
 */
using UnityEngine;
using Xunit;

/// <summary>Bomb, skill, death, revive, game over, name entry, end screen and pause.</summary>
public class EndTests : GameTest
{
    /// <summary>
    /// Prefs for a player who already has a top name and a best score; the tests that pass it
    /// expect GameEndUI at game over.
    /// </summary>
    private const string Named = "\"MyTopName\": \"Ace\", \"UserMaxScore\": 99999";
    /// <summary>
    /// Field initializers run before the constructor body changes the static URL, so Dispose can
    /// put the URL back.
    /// </summary>
    private readonly string m_baseUrl = TPCommonManager.s_loginBaseUrl;

    public EndTests()
    {
        // No server listens on this port of this machine.
        TPCommonManager.s_loginBaseUrl = "http://127.0.0.1:1/";
    }

    public override void Dispose()
    {
        TPCommonManager.s_loginBaseUrl = m_baseUrl;
        // Tests set these statics directly; without this reset they would carry into the next
        // test's fight.
        TPCommonManager.s_playType = 0;
        TPCommonManager.s_scoreAddition = 1;
        TPCommonManager.s_goldAddition = 1;
        TPCommonManager.s_firePowerAddition = 1;
        TPCommonManager.s_angryState = false;
        TPCommonManager.s_curEnergyCount = 0;
        TPCommonManager.s_isParse = false;
        TPCommonManager.s_isNewPlayer = false;
        base.Dispose();
    }

    /// <summary>A returning player with 2000 gold Begins a classic game from the upgrade screen.</summary>
    private Host Fight(string prefs = "")
    {
        // Player data is reset first, so nothing from an earlier test mixes with the prefs. With
        // prefs "PlayerBoom": 1 the JSON becomes {"NewPlayer": 1, "FirstLogin": 1, "PlayerBoom":
        // 1}; with no prefs, no comma is added.
        TPCommonManager.OnResetOfPlayerData();
        Host host = StartGame("{\"NewPlayer\": 1, \"FirstLogin\": 1" + (prefs.Length > 0 ? ", " : "") + prefs + "}");
        // Three seconds for the start, then the upgrade screen and Begin, then four seconds for
        // the level to load.
        Run(host, "wait 3|tap UpgradeBtn|tap BeginBtn|wait 4");
        return host;
    }

    private static void Run(Host host, string steps)
    {
        foreach (string step in steps.Split('|'))
            host.Execute(step);
    }

    private static TPPlayerPlane Player()
    {
        return GameObject.Find("FightCamera/TPPlayerManager/Player").GetComponent<TPPlayerPlane>();
    }

    private static string Text(string path)
    {
        return GameObject.Find(path).GetComponent<UILabel>().text;
    }

    /// <summary>The player takes a lethal hit with the lives given left.</summary>
    private static void Die(Host host, int lives)
    {
        TPCreateManager.GetInstance.m_enemyList.Clear();
        // Setting the count directly lets each test choose whether this hit takes the last life.
        TPCommonManager.s_playerOfLive = lives;
        Player().m_matchTime = 0;
        Player().OnHittedByPlane(1000);
        // A tenth of a second lets the game handle the hit before the caller asserts.
        host.Execute("wait 0.1");
    }

    [Fact]
    public void ABombKillsTheEnemiesOnScreenAndClearsTheirBulletsThenNoBombOpensTheBuyDialog()
    {
        Host host = Fight("\"PlayerBoom\": 1");
        TPCreateManager.GetInstance.m_enemyList.Clear();
        // The enemy is placed left of the player's line of fire and given 1.5 s, so a live enemy
        // bullet is on screen before the bomb.
        GameObject go = TPCreateManager.GetInstance.GetObjInList((GameObject)Resources.Load("Prefabs/Plane/Enemy/Enemy1"));
        go.transform.position = new Vector3(-250, 300, 0);
        host.Execute("wait 1.5");
        TPBullet[] bullets = GameObject.Find("Bullet").GetComponentsInChildren<TPBullet>();
        Assert.Contains(bullets, b => b.m_isEnemy && b.m_alive);

        Run(host, "tap prop|wait 0.3");

        Assert.True(go.GetComponent<TPEnemyPlane>().m_blood <= 0);
        Assert.DoesNotContain(bullets, b => b.m_isEnemy && b.m_alive);
        Assert.Equal(0, PlayerPrefs.GetInt("PlayerBoom"));
        Assert.Equal("boom0", GameObject.Find("UI Root/FightUI/BottomLeft/boom/boomNum").GetComponent<UISprite>().spriteName);

        // With no bomb left, the same tap opens the buy dialog and stops time; goon closes the
        // dialog and sets the time scale back to 1.
        host.Execute("tap prop");
        Assert.Contains("[screen opened] NboomUI", m_printed);
        Assert.Equal(0f, Time.timeScale);
        host.Execute("tap goon");
        Assert.Contains("[screen closed] NboomUI", m_printed);
        Assert.Equal(1f, Time.timeScale);
        Assert.Empty(m_errors);
    }

    [Theory]
    [InlineData(1, "2")]
    [InlineData(0, "1")]
    public void ALethalHitWithABombLeftFiresItAndSurvives(int booms, string lives)
    {
        // With one bomb, the lethal hit fires it: the label reads 2 and the same plane lives on.
        // With no bomb, the plane is destroyed, so Unity's null check on the old reference turns
        // true, and the label reads 1.
        Host host = Fight("\"PlayerBoom\": " + booms);
        TPPlayerPlane player = Player();

        Die(host, 3);

        Assert.Equal(lives, Text("UI Root/FightUI/BottomLeft/live/num"));
        Assert.Equal(booms == 1, player != null);
        Assert.Equal(0, PlayerPrefs.GetInt("PlayerBoom"));
    }

    /// <summary>The plane's energy refill time gives a step a tick of 1, of 0.5, and of 7, which passes 120 between ticks.</summary>
    [Theory]
    [InlineData(12f, 16)]
    [InlineData(24f, 32)]
    [InlineData(12f / 7, 2.5)]
    public void TheEnergyBarFillsAndTheSkillButtonSpendsASegmentOnTheActiveSkill(float refillTime, double wait)
    {
        // The refill time is set on the loaded prefab so that the fight's plane takes it; the
        // finally block restores 12 because the prefab outlives this test.
        TPSkillManager prefab = ((GameObject)Resources.Load("Prefabs/Plane/PlayerPlane/PlayerPlane101")).GetComponent<TPSkillManager>();
        prefab.m_addEnergyTime = refillTime;
        try
        {
            Host host = Fight();
            TPCreateManager.GetInstance.m_enemyList.Clear();
            TPCommonManager.s_curEnergyCount = 0;
            host.Execute("wait " + wait);
            float energy = TPCommonManager.s_curEnergyCount;
            // Energy must fill at least one 120 segment but not two. The bar shows energy over
            // 360, so 180 energy gives a fill of 0.5.
            Assert.InRange(energy, 120, 239);
            Assert.Equal(energy / 360, GameObject.Find("UI Root/FightUI/Skill").GetComponent<UISprite>().fillAmount, 2);

            host.Execute("tap Skill");

            Assert.True(TPCommonManager.s_curEnergyCount < energy - 100);
            Assert.True(TPCommonManager.s_angryState);
        }
        finally
        {
            prefab.m_addEnergyTime = 12;
        }
    }

    [Fact]
    public void AWingmansFivePercentBasicSkillAddsFivePercentToGoldAndScore()
    {
        // The object is built inactive so the skill's fields are set before Unity wakes the
        // component on activation; the five percent skill then multiplies gold and score by 1.05.
        GameObject wingman = new GameObject("Wingman");
        wingman.SetActive(false);
        TPSkillManager skill = wingman.AddComponent<TPSkillManager>();
        skill.skillReceptor = SkillReceptor.WingPlane;
        skill.skillType = SkillType.Passive;
        skill.basicSWingPlane = BasicSkillOfWingPlane.FireScoreGoldAdd5;

        wingman.SetActive(true);

        Assert.Equal(1.05f, (float)TPCommonManager.s_goldAddition, 4);
        Assert.Equal(1.05f, (float)TPCommonManager.s_scoreAddition, 4);
    }

    [Theory]
    [InlineData(3, 0, 0, "respawn")]
    [InlineData(1, 1, 0, "respawn")]
    [InlineData(1, 0, 0, "[screen opened] NreviveUI")]
    [InlineData(1, 0, 1, "[screen opened] GameEndUI")]
    public void ADeathRespawnsTheRevivesOrEndsAsTheLivesLeftSay(int lives, int extraLives, int playType, string then)
    {
        // The rows: three lives respawn; one life with a spare life in prefs respawns; one life
        // and no spare opens the revive screen, or the end screen under playType 1.
        Host host = Fight("\"PlayerLive\": " + extraLives + ", " + Named);
        TPCommonManager.s_playType = playType;
        TPPlayerPlane dead = Player();

        Die(host, lives);
        host.Execute("wait 2.5");

        // Lives on hand plus spare lives drop by exactly one; for the second row that is 1 + 1 - 1
        // = 1.
        Assert.Equal(lives + extraLives - 1, TPCommonManager.s_playerOfLive + PlayerPrefs.GetInt("PlayerLive"));
        GameObject again = GameObject.Find("FightCamera/TPPlayerManager/Player");
        // A respawn shows as a Player object other than the one that died.
        Assert.Equal(then == "respawn", again != null && again != dead.gameObject);
        if (then != "respawn")
            Assert.Contains(then, m_printed);
        Assert.Empty(m_errors);
    }

    [Fact]
    public void TheLastDeathEndsInNameEntryUploadAndWithNoServerTheMessageThenTheEndScreen()
    {
        Host host = Fight();
        Die(host, 1);
        // The last life, with no bomb, opens the revive screen with time stopped; tapping pay
        // keeps that screen open.
        Assert.Equal(0f, Time.timeScale);
        host.Execute("tap pay");
        Assert.DoesNotContain("[screen closed] NreviveUI", m_printed);
        // Read before name entry, so the end screen's digit count can be checked against it.
        int score = TPCommonManager.s_scores;

        // Tapping ret declines the revive; the name prompt then takes "Ace", and ok uploads it.
        Run(host, "tap ret|tap Input|type Ace|tap ok");

        Assert.Contains("url is :http://127.0.0.1:1/upload.htm", m_log);
        // The upload goes to the port with no server, so the network message shows; 1.5 s later
        // the end screen opens.
        Assert.Equal("something wrong\n with the network！", Text("ReminderShow(Clone)/Label"));
        host.Execute("wait 1.5");
        Assert.Contains("[screen opened] GameEndUI", m_printed);
        // Gold earned in the fight is added to the 2000 the player started with.
        Assert.Equal(2000 + TPCommonManager.s_nowgold, PlayerPrefs.GetInt("PlayerGold"));
        // The end screen has one child per score digit, so a score of 1200 gives four.
        Assert.Equal(score.ToString().Length, GameObject.Find("UI Root/GameEndUI/score").transform.childCount);
        Assert.Empty(m_errors);
    }

    [Fact]
    public void ANewPlayersPayTapOnTheReviveScreenStartsNoPaymentAndReturnStillCloses()
    {
        Host host = Fight();
        // Set after Fight, so only the revive screen sees a new player.
        TPCommonManager.s_isNewPlayer = true;
        Die(host, 1);

        Run(host, "tap pay|tap ret");

        Assert.Contains("[screen closed] NreviveUI", m_printed);
    }

    [Theory]
    [InlineData("", false)]
    [InlineData("ABCDEFG", false)]
    [InlineData("ABCDEF", true)]
    [InlineData("中文字", true)]
    [InlineData("中文字A", false)]
    public void ANameOfOneToSixBytesIsTakenCountingACjkCharacterAsTwo(string name, bool taken)
    {
        // ASCII characters count as one byte and CJK characters as two. "ABCDEF" and "中文字" come to
        // 6 bytes and are taken; "ABCDEFG" and "中文字A" come to 7 and are rejected, as is the empty
        // name.
        Host host = Fight();
        TPCommonManager.s_ZenviRioManager.OnCreateUI(E_UIType.INPUTNAME);

        Run(host, "wait 0.1|tap Input|type " + name + "|tap ok");

        // A taken name closes the prompt and uploads; a rejected name leaves the prompt open and
        // shows msg.
        Assert.Equal(taken, Host.FindActive("InputNameUI") == null);
        Assert.Equal(!taken, Host.FindActive("msg") != null);
        Assert.Equal(taken, m_log.Contains("url is :http://127.0.0.1:1/upload.htm"));
    }

    [Fact]
    public void TheLargeWhiteDigitsPlaceTheirWideGlyphOneDigitWidthOnFromTheLast()
    {
        GameObject parent = new GameObject("score");

        // The glyphs of "12m" land at x 0, 53 and 106, so the m glyph steps on from the last digit
        // by the same 53 as the digits, even though its scale is 195.
        TPImageReplaceWord.ShowScore("12m", parent, 3, 1, 1f);

        Assert.Equal(new[] { 0f, 53f, 106f }, System.Array.ConvertAll(new[] { "bbw1", "bbw2", "bbwm" }, n => parent.transform.Find(n).localPosition.x));
        Assert.Equal(195f, parent.transform.Find("bbwm").localScale.x);
    }

    [Theory]
    [InlineData(2000, 30, 1.05f, 1, 1f, 0, 2160, 5, 2005)]
    [InlineData(250, 0, 1f, 3, 1f, 0, 250, 122, 2122)]
    [InlineData(2000, 0, 1.05f, 1, 1.5f, 0, 2100, 7, 2007)]
    [InlineData(2000, 30, 1.05f, 1, 1f, 1, 2000, 5, 2000)]
    public void TheGameOverScoreAndGoldFollowTheBonusesAndLevel(int scores, int bonus, float scoreAddition, int level, float goldAddition, int playType, int finalScore, int gold, int playerGold)
    {
        // Rows 1 and 3 differ only in the bonus and the gold multiplier. A score of 2000 times
        // 1.05 gives 2100, and the bonus of 30 adds 60 to reach 2160. Gold of 5 times 1.5 is 7.5,
        // which is kept as 7. Row 4, under playType 1, keeps the score at 2000 and adds no gold to
        // PlayerGold.
        Host host = Fight(Named);
        TPCommonManager.s_scores = scores;
        TPCommonManager.s_scoresBonus_a1 = bonus;
        TPCommonManager.s_scoreAddition = scoreAddition;
        TPCommonManager.s_level = level;
        TPCommonManager.s_goldAddition = goldAddition;
        TPCommonManager.s_playType = playType;

        TPFightingUI.fightUI.OnSendMsgOfGameOver();
        host.Execute("wait 0.1");

        Assert.Equal(finalScore, (int)TPCommonManager.s_scores);
        Assert.Equal(gold, (int)TPCommonManager.s_nowgold);
        Assert.Equal(playerGold, PlayerPrefs.GetInt("PlayerGold"));
        Assert.Contains("[screen opened] GameEndUI", m_printed);
    }

    [Theory]
    [InlineData(1, 0, 1, 0, 1)]
    [InlineData(8, 0, 1, 0, 0)]
    [InlineData(1, 0, 0, 0, 2)]
    [InlineData(1, 0, 0, 1, 1)]
    [InlineData(1, 1, 1, 0, 1)]
    [InlineData(1, 1, 0, 0, 4)]
    [InlineData(9, 0, 0, 0, 0)]
    public void OnIsGameOverGoesOnWhileLivesLastAndEndsAfterLevelEight(int level, int playType, int lives, int extraLives, int result)
    {
        EngineLoop.levelBuilder = null;
        EngineLoop.LoadLevelNow(level);
        TPCommonManager.s_ZenviRioManager = new GameObject("UI Root").AddComponent<TPUIManager>();
        PlayerPrefs.SetInt("PlayerLive", extraLives);
        TPCommonManager.s_playType = playType;
        TPCommonManager.s_playerOfLive = lives;

        // With lives left it returns 1 at level 1 and 0 at level 8. With no lives it returns 2, or
        // 4 under playType 1, or 1 when a spare life is in prefs. Level 9 gives 0.
        Assert.Equal(result, TPCommonManager.s_ZenviRioManager.OnIsGameOver());
    }

    [Theory]
    [InlineData("again", "[screen opened] loadUI")]
    [InlineData("return", "[screen opened] mainUI")]
    [InlineData("get", "[screen opened] EveryDayUI")]
    [InlineData("up", "[screen opened] UpMenu")]
    public void EachEndScreenButtonGoesOnWithTimeRunning(string button, string then)
    {
        Host host = Fight(Named);
        // Game over stops time; every button here must start time again as it opens its screen.
        TPFightingUI.fightUI.OnSendMsgOfGameOver();
        host.Execute("wait 0.1");
        Assert.Equal(0f, Time.timeScale);

        Run(host, "tap " + button + "|wait 0.5");

        Assert.Contains(then, m_printed);
        Assert.True(Time.timeScale > 0);
        Assert.Empty(m_errors);
    }

    [Fact]
    public void PauseStopsTheEnemiesAndNoResumesThem()
    {
        Host host = Fight();
        // This is the first enemy that TPBullet.IsTarget accepts. Its position stays unchanged
        // through a second of pause and changes once NO resumes the fight.
        Transform enemy = TPCommonManager.s_enemyAliveList.Find(TPBullet.IsTarget).transform;
        Vector3 at = enemy.position;

        Run(host, "tap parse|wait 1");

        Assert.Contains("[screen opened] NParseUI", m_printed);
        Assert.Equal(at, enemy.position);
        Run(host, "tap NO|wait 0.2");
        Assert.Contains("[screen closed] NParseUI", m_printed);
        Assert.NotEqual(at, enemy.position);
    }

    [Theory]
    [InlineData("key Home", "tap Ret", "[screen opened] mainUI", 1f)]
    [InlineData("tap parse", "tap OK", "[screen closed] NParseUI", 0f)]
    public void HomePausesRetLeavesAndAnUnpaidOkClosesThePauseStillPaused(string pause, string button, string then, float timeScale)
    {
        // Home pauses and Ret goes to the main menu at full speed; a pause from the button
        // followed by OK closes the pause screen with time still at 0.
        Host host = Fight();

        host.Execute(pause);
        Assert.Contains("[screen opened] NParseUI", m_printed);
        Run(host, button + "|wait 0.5");

        Assert.Contains(then, m_printed);
        Assert.Equal(timeScale, Time.timeScale);
    }

    [Fact]
    public void ABombPurchaseDeclinedFromTheButtonAfterADeathCostsNoLife()
    {
        Host host = Fight();
        // After 2.5 s the new plane is in; tapping with no bomb opens the buy dialog, and ret
        // declines it.
        Die(host, 3);
        host.Execute("wait 2.5");
        int lives = TPCommonManager.s_playerOfLive;

        Run(host, "tap prop|tap ret|wait 0.5");

        Assert.Contains("[screen opened] NboomUI", m_printed);
        Assert.Equal(lives, (int)TPCommonManager.s_playerOfLive);
        Assert.NotNull(GameObject.Find("FightCamera/TPPlayerManager/Player"));
    }
}
