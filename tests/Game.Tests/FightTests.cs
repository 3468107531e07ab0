/*
 * Plays fights through a Host to check level loading, dragging the plane, enemies coming and
 * dying, scoring and the kill combo, the enemy pool, enemy steering nodes, enemy fire, item drops
 * and power-ups, and the boss that ends a level. StartFight either lets a first launch run on or
 * opens LOADUI for a returning player. Kill and Held take Enemy1 from TPCreateManager's pool: Kill
 * destroys it away from the player's fire, and Held keeps it beside the player with its own tree
 * stopped. The test that renames part of a loaded prefab restores the name in a finally block.
 */
using UnityEngine;
using Xunit;

public class FightTests : GameTest
{
    private const string Returning = "{\"NewPlayer\": 1, \"FirstLogin\": 1}";

    /// <summary>A first launch goes on to level 13; a returning player's Begin (as TPUpMenu does it) to level 1.</summary>
    private Host StartFight(string prefs)
    {
        TPCommonManager.OnResetOfPlayerData();
        Host host = StartGame(prefs);
        host.Execute("wait 3");
        // Null prefs let the first launch run on; any other prefs swap the current UI for LOADUI
        // after three seconds.
        if (prefs != null)
        {
            TPCommonManager.s_ZenviRioManager.OnDestroyUI();
            TPCommonManager.s_ZenviRioManager.OnCreateUI(E_UIType.LOADUI);
        }
        host.Execute("wait 1");
        return host;
    }

    private static TPPlayerPlane Player()
    {
        return GameObject.Find("FightCamera/TPPlayerManager/Player").GetComponent<TPPlayerPlane>();
    }

    private static string Score()
    {
        return GameObject.Find("UI Root/FightUI/TopLeft/scores").GetComponent<UILabel>().text;
    }

    /// <summary>Hands out a pooled enemy away from the player's line of fire and kills it once it is set up.</summary>
    private static TPEnemyPlane Kill()
    {
        GameObject go = TPCreateManager.GetInstance.GetObjInList((GameObject)Resources.Load("Prefabs/Plane/Enemy/Enemy1"));
        // The enemy sits left of the player's line of fire. The 0.3 s run lets it set up, then
        // 1000 damage against its 40 blood leaves -960.
        go.transform.position = new Vector3(-250, 300, 0);
        EngineLoop.Run(0.3f);
        TPEnemyPlane enemy = go.GetComponent<TPEnemyPlane>();
        enemy.OnHittedByPlane(1000);
        return enemy;
    }

    [Theory]
    [InlineData(null, 13, 103, "LV2")]
    [InlineData(Returning, 1, 101, "LV1")]
    public void TheLevelLoadsWithThePlayersPlaneFiringAndTheFightUI(string prefs, int level, int plane, string weapon)
    {
        StartFight(prefs);

        Assert.Equal(level, Application.loadedLevel);
        Assert.Contains("[screen opened] FightUI", m_printed);
        Assert.Equal(plane, (int)TPCommonManager.s_MySelectPlaneId);
        Assert.True(Player().transform.Find(weapon).gameObject.activeSelf);
        Assert.Contains(GameObject.Find("Bullet").GetComponentsInChildren<TPBullet>(), b => b.m_alive && !b.m_isEnemy);
        Assert.Empty(m_errors);
    }

    [Fact]
    public void ADragMovesThePlaneWithTheFingerAndNoFurtherThanItsBounds()
    {
        Host host = StartFight(null);
        Vector3 start = Player().transform.localPosition;

        // The plane follows the finger one to one: a move from (320, 480) to (380, 450) shifts it
        // by (60, -30).
        host.Execute("touch 320 480");
        host.Execute("touch 380 450");
        Assert.Equal(start + new Vector3(60, -30, 0), Player().transform.localPosition);
        // Further drags to the right, out to 940, leave the plane at its bound of x 320.
        for (int x = 460; x <= 940; x += 80)
            host.Execute("touch " + x + " 450");
        host.Execute("release");

        Assert.Equal(320f, Player().transform.localPosition.x);
    }

    [Fact]
    public void EnemiesComeDieToThePlayersBulletsExplodeAndDropGold()
    {
        Host host = StartFight(null);
        bool came = false, exploded = false, dropped = false;
        // Forty half-second waits make 20 s; each flag only has to turn true once.
        for (int i = 0; i < 40; i++)
        {
            host.Execute("wait 0.5");
            came |= TPCommonManager.s_enemyAliveList.Exists(TPBullet.IsTarget);
            exploded |= System.Array.Exists(GameObject.Find("Effect").GetComponentsInChildren<ParticleSystem>(), p => p.isPlaying);
            GameObject drop = Host.FindActive("Item_gold");
            dropped |= drop != null && drop.transform.position.x > -400;
        }

        Assert.True(came && exploded && dropped);
        // At least 500 points, for example five kills at the 100 points one kill scores.
        Assert.True(int.Parse(Score()) >= 500);
        Assert.Empty(m_errors);
    }

    [Fact]
    public void APickedUpGoldScoresAndTheHudShowsLivesAndBombs()
    {
        Host host = StartFight(null);
        TPCreateManager.GetInstance.m_enemyList.Clear();
        // Gold placed on the player is picked up within 1.5 s for 100 points; meanwhile the HUD
        // reads 2 lives and no bomb.
        GameObject gold = (GameObject)Object.Instantiate(Resources.Load("Prefabs/Item/gold"));
        gold.transform.position = Player().transform.position;

        host.Execute("wait 1.5");

        Assert.Equal("100", Score());
        Assert.Equal("2", GameObject.Find("UI Root/FightUI/BottomLeft/live/num").GetComponent<UILabel>().text);
        Assert.Equal("boom0", GameObject.Find("UI Root/FightUI/BottomLeft/boom/boomNum").GetComponent<UISprite>().spriteName);
    }

    [Fact]
    public void AFightUIWithoutItsScoresLabelStillScoresAPickedUpGold()
    {
        // Renaming the child on the loaded prefab means the FightUI the fight builds has no
        // TopLeft/scores. The finally block restores the name because the prefab stays loaded for
        // later tests.
        Transform scores = ((GameObject)Resources.Load("Prefabs/UI/UIScenes/FightUI")).transform.Find("TopLeft/scores");
        scores.name = "none";
        try
        {
            Host host = StartFight(null);
            TPCreateManager.GetInstance.m_enemyList.Clear();
            GameObject gold = (GameObject)Object.Instantiate(Resources.Load("Prefabs/Item/gold"));
            gold.transform.position = Player().transform.position;

            host.Execute("wait 1.5");

            Assert.Equal(100, (int)TPCommonManager.s_scores);
            Assert.Empty(m_errors);
        }
        finally
        {
            scores.name = "scores";
        }
    }

    [Theory]
    [InlineData(2, 0f, 1f, false)]
    [InlineData(3, 0f, 1.01f, true)]
    [InlineData(4, 0f, 1.02f, true)]
    [InlineData(3, 5.5f, 1f, false)]
    public void FromTheThirdKillInFourSecondsEachKillRaisesTheCombo(int kills, float after, float bonus, bool shown)
    {
        // Two kills leave the combo at 1. The third kill adds 0.01 and the fourth adds another,
        // and the hits label shows. A 5.5 s wait after three kills lets the combo lapse to 1 and
        // hides the label.
        Host host = StartFight(null);
        TPCreateManager.GetInstance.m_enemyList.Clear();
        for (int i = 0; i < kills; i++)
            Kill();
        // The fight runs at a time scale of 0.8.
        host.Execute("wait " + after);

        Assert.Equal(bonus, (float)TPCommonManager.s_scoresBonus_a4, 4);
        Assert.Equal(shown, GameObject.Find("UI Root/FightUI").transform.Find("Left/hits").gameObject.activeSelf);
    }

    [Fact]
    public void ADeadEnemyGoesBackToThePoolAndComesAgainWhole()
    {
        StartFight(null);
        TPCreateManager.GetInstance.m_enemyList.Clear();
        TPEnemyPlane first = Kill();
        // A dead enemy is parked in the pool at x -10000.
        Assert.Equal(-10000f, first.transform.localPosition.x);

        TPEnemyPlane again = Kill();

        // The pool hands back the same instance, with its blood reset to 40 before the next 1000
        // hit.
        Assert.Same(first, again);
        Assert.Equal(-10000f, again.transform.localPosition.x);
        Assert.Equal(40 - 1000, again.m_blood);
        // An object already gone is left alone.
        TPCreateManager.GetInstance.MyDestroy(null);
        Assert.Empty(m_errors);
    }

    [Fact]
    public void AnEnemyDiesAndScoresThoughTheLevelPoolsNoExplosion()
    {
        Host host = StartFight(null);
        TPCreateManager.GetInstance.m_enemyList.Clear();
        // Unloading the effect pool leaves no explosion to play; the death must still park the
        // enemy and score.
        TPEffectManager.GetInstances().MyUnLoad();

        TPEnemyPlane enemy = Kill();
        host.Execute("wait 0.5");

        Assert.Equal(-10000f, enemy.transform.localPosition.x);
        Assert.Equal("100", Score());
        Assert.Empty(m_errors);
    }

    /// <summary>Hands out a pooled enemy whose own tree is held, to the right of the player and heading on (1, 0).</summary>
    private static TPEnemyPlane Held(Host host)
    {
        TPCreateManager.GetInstance.m_enemyList.Clear();
        // The weapon is closed so the player's bullets don't hit the enemy. After 0.1 s to set up,
        // setting m_isBehaviourAction false stops the enemy's own tree from moving it.
        Player().ClosePlayerWeapon();
        TPEnemyPlane enemy = TPCreateManager.GetInstance.GetObjInList((GameObject)Resources.Load("Prefabs/Plane/Enemy/Enemy1")).GetComponent<TPEnemyPlane>();
        host.Execute("wait 0.1");
        enemy.m_isBehaviourAction = false;
        enemy.transform.position = Player().transform.position + new Vector3(300, 0, 0);
        enemy.m_curDirection = new Vector3(1, 0, 0);
        return enemy;
    }

    [Fact]
    public void ARamRunAgainTurnsTowardThePlayerThoughAnEarlierRunCameClose()
    {
        Host host = StartFight(Returning);
        TPEnemyPlane enemy = Held(host);
        Vector3 far = enemy.transform.position;
        // The node runs on its own GameObject and steers the enemy through m_transform.
        TPHitAgainstBehaviour node = new GameObject().AddComponent<TPHitAgainstBehaviour>();
        node.m_transform = enemy.transform;
        node.m_multiply = 1;
        node.Init();
        enemy.transform.position = Player().transform.position + new Vector3(0, 30, 0);
        // The first run starts with the enemy 30 above the player.
        node.Execute();

        // Init runs again with the enemy back 300 to the right, heading away. Ten steps must turn
        // its heading to negative x, toward the player, so nothing from the close run may remain.
        node.Init();
        enemy.transform.position = far;
        enemy.m_curDirection = new Vector3(1, 0, 0);
        for (int i = 0; i < 10; i++)
            node.Execute();

        Assert.True(enemy.m_curDirection.x < 0);
    }

    [Fact]
    public void AWanderNodeOnAnotherObjectMovesThePlaneStraightToItsTarget()
    {
        Host host = StartFight(Returning);
        TPEnemyPlane enemy = Held(host);
        Vector3 start = enemy.transform.position;
        TPWanderBehaviour node = new GameObject().AddComponent<TPWanderBehaviour>();
        // The node's own object sits 300 below the start, so a plane steered toward the node's
        // position would drift down; instead it goes left with y held within 1.
        node.transform.position = start + new Vector3(0, -300, 0);
        node.m_transform = enemy.transform;
        // The target is 300 to the plane's left.
        node.m_skewingToCamera = start - GameObject.Find("FightCamera").transform.position + new Vector3(-300, 0, 0);
        node.Init();

        for (int i = 0; i < 10; i++)
            node.Execute();

        Assert.True(enemy.transform.position.x < start.x - 10);
        Assert.InRange(enemy.transform.position.y, start.y - 1, start.y + 1);
    }

    private static int Count(string name)
    {
        // Counts the scene objects that have exactly this name.
        return System.Linq.Enumerable.Count(EngineLoop.SceneObjects(), go => go.name == name);
    }

    [Fact]
    public void AnEnemyFiresDownTheScreenAndItsBulletCostsTheHeldPlaneALife()
    {
        Host host = StartFight(Returning);
        TPCreateManager.GetInstance.m_enemyList.Clear();
        // The weapon is closed so the enemy is not shot down before it fires.
        Player().ClosePlayerWeapon();
        Player().m_matchTime = 0;
        GameObject go = TPCreateManager.GetInstance.GetObjInList((GameObject)Resources.Load("Prefabs/Plane/Enemy/Enemy1"));
        // It flies in out of the plane's line of fire and takes its heading, then holds still above the plane.
        go.transform.position = Player().transform.position + new Vector3(200, 500, 0);
        host.Execute("wait 0.6");
        go.GetComponent<TPEnemyPlane>().m_isBehaviourAction = false;
        go.transform.position = Player().transform.position + new Vector3(0, 400, 0);
        int lives = TPCommonManager.s_playerOfLive;

        host.Execute("wait 1.5");
        TPBullet bullet = System.Array.Find(GameObject.Find("Bullet").GetComponentsInChildren<TPBullet>(), b => b.m_isEnemy && b.m_alive);
        // The live enemy bullet sits at the enemy's x to one place and more than 50 below it, so
        // it travels straight down; 1.5 s more brings it to the player.
        Assert.Equal(go.transform.position.x, bullet.transform.position.x, 1);
        Assert.True(bullet.transform.position.y < go.transform.position.y - 50);
        host.Execute("wait 1.5");

        Assert.Equal(lives - 1, (int)TPCommonManager.s_playerOfLive);
    }

    /// <summary>Enemy1's drops follow its odds, which stay as they are from one drop to the next.</summary>
    [Fact]
    public void EnemyDropsFollowTheirOddsEveryTime()
    {
        StartGame(Returning);
        TPEnemyPlane enemy = ((GameObject)Resources.Load("Prefabs/Plane/Enemy/Enemy1")).GetComponent<TPEnemyPlane>();
        // If each odd is a percent, 300 drops should give 120 gold and 30 of each other item, the
        // middles of the ranges below. The array check shows CreateProp leaves the odds as they
        // were.
        for (int i = 0; i < 300; i++)
            TPItemManager.Instance.CreateProp(Vector3.zero, enemy.m_props, enemy.m_probabilitys, enemy.m_typeOfProbability);

        Assert.Equal(new[] { 40, 10, 10, 10 }, enemy.m_probabilitys);
        Assert.InRange(Count("Item_gold"), 90, 150);
        foreach (string item in new[] { "Item_bullet", "Item_shield", "Item_bomb" })
            Assert.InRange(Count(item), 15, 45);
    }

    /// <summary>Power-ups raise the weapon to LV2, then overcharge it with a beam for a while;
    /// a shield opens the plane's shield and a bomb adds one to the HUD.</summary>
    [Fact]
    public void PickedUpItemsPowerUpTheWeaponOpenTheShieldAndAddABomb()
    {
        Host host = StartFight(Returning);
        TPCreateManager.GetInstance.m_enemyList.Clear();
        Transform player = Player().transform;
        // Order: bullet, shield, bomb, bullet. The second bullet lifts the weapon past LV2, so LV2
        // turns off.
        foreach (string item in new[] { "bullet", "shield", "bomb", "bullet" })
        {
            GameObject go = (GameObject)Object.Instantiate(Resources.Load("Prefabs/Item/" + item));
            go.transform.position = player.position;
            host.Execute("wait 0.2");
        }
        Assert.False(player.Find("LV2").gameObject.activeSelf);
        Assert.True(player.Find("PlayerProtect").gameObject.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("PlayerBoom"));
        Assert.Equal("boom1", GameObject.Find("UI Root/FightUI/BottomLeft/boom/boomNum").GetComponent<UISprite>().spriteName);
        TPEnemyPlane enemy = TPCreateManager.GetInstance.GetObjInList((GameObject)Resources.Load("Prefabs/Plane/Enemy/Enemy1")).GetComponent<TPEnemyPlane>();
        enemy.transform.position = player.position + new Vector3(0, 300, 0);
        // Blood of 100000 keeps the enemy alive, so the beam's damage shows as a drop in blood.
        enemy.m_blood = 100000;
        host.Execute("wait 0.5");
        Assert.True(player.Find("LV3/Beam").GetComponent<TPLaserBullet>().m_alive);
        Assert.True(enemy.m_blood < 100000);

        // After 8 s the overcharge ends: LV2 is back, and LV3 and its beam are off.
        host.Execute("wait 8");

        Assert.True(player.Find("LV2").gameObject.activeSelf);
        Assert.False(player.Find("LV3").gameObject.activeSelf);
        Assert.False(player.Find("LV3/Beam").GetComponent<TPLaserBullet>().m_alive);
    }

    /// <summary>A classic level's boss comes after its enemies; its death loads the next level, whose
    /// digits the HUD shows, and after level 8 the game is over and asks for a name.</summary>
    [Theory]
    [InlineData(1, "Boss1", "[screen opened] loadUI", 2)]
    [InlineData(8, "Boss2", "[screen opened] InputNameUI", 8)]
    public void TheBossAfterAClassicLevelsEnemiesEndsTheLevel(int level, string boss, string then, int loaded)
    {
        Host host = StartGame(Returning);
        host.Execute("wait 3");
        host.Execute("tap UpgradeBtn");
        // Set between the two taps, so Begin starts this level; s_isPlayerNoHit keeps the player
        // alive through the 80 s wait.
        TPCommonManager.s_level = level;
        host.Execute("tap BeginBtn");
        TPCommonManager.s_isPlayerNoHit = true;
        // The fight runs at a time scale of 0.8: the boss comes at 63 s, after sixty enemies.
        host.Execute("wait 80");
        // The player's bullets hit what is tagged Enemy: the parts of Boss1, the body of Boss2.
        foreach (TPEnemyPlane part in GameObject.Find("Create/" + boss).GetComponentsInChildren<TPEnemyPlane>())
        {
            if (part.CompareTag("Enemy"))
                part.OnHittedByPlane(100000);
        }
        // Twelve seconds for the boss's death and what follows. The HUD shows the level as two
        // digits, so level 2 reads lv0 and lv2.
        host.Execute("wait 12");

        Assert.Contains(then, m_printed);
        Assert.Equal(loaded, Application.loadedLevel);
        Assert.Equal("lv0", GameObject.Find("UI Root/FightUI/TopRight/level/num/big").GetComponent<UISprite>().spriteName);
        Assert.Equal("lv" + loaded, GameObject.Find("UI Root/FightUI/TopRight/level/num/litter").GetComponent<UISprite>().spriteName);
        Assert.Empty(m_errors);
    }
}
