/*
 * Covers the pet screen: buying, upgrading and setting a pet to fight, gold checks, the paid
 * one-step upgrade, and the shard dialog. OpenPets starts a returning player with the given gold
 * plus extra prefs JSON, reaches the menu and opens PetUI. Tests then tap buttons under the Grid
 * path, where each pet's slot is named by its number. Results are read from prefs and from
 * TPCommonManager's wingman and shard tables. After those tables are cleared, the XML files are
 * reread to show the change was saved. Dispose resets the static paid answer.
 */
using UnityEngine;
using Xunit;

public class PetTests : GameTest
{
    private const string Grid = "UI Root/PetUI/Center/main/up/Scroll/Grid/";

    private Host OpenPets(int gold, string more = "")
    {
        // more is inserted just before the closing brace, so it must start with a comma, as in ",
        // \"FightPet\": 3".
        Host host = StartGame("{\"NewPlayer\": 1, \"FirstLogin\": 1, \"PlayerGold\": " + gold + more + "}");
        host.Execute("wait 3");
        host.Execute("tap PetBtn");
        host.Execute("wait 1");
        return host;
    }

    public override void Dispose()
    {
        AndroidJavaObject.answerPaid = false;
        base.Dispose();
    }

    [Fact]
    public void APetIsBoughtUpgradedSetToFightAndShownBesideThePlane()
    {
        Host host = OpenPets(50000, ", \"FightPet\": 3");
        // The FightPet passed in is not in the prefs once the pet screen is open, so the Fight tap
        // below is what writes it.
        Assert.False(PlayerPrefs.HasKey("FightPet"));
        Assert.Contains("[screen opened] PetUI", m_printed);
        Assert.Equal(1, (int)TPCommonManager.s_wingmanID);

        host.Execute("tap right");
        Assert.Equal(2, (int)TPCommonManager.s_wingmanID);
        host.Execute("tap " + Grid + "2/btn/Buy");
        host.Execute("tap " + Grid + "2/btn/Up");
        host.Execute("tap " + Grid + "2/btn/Fight");
        // Buying pet 2 costs 20000 and one upgrade 500, leaving 29500.
        Assert.Equal(50000 - 20000 - 500, PlayerPrefs.GetInt("PlayerGold"));
        Assert.Equal(2, PlayerPrefs.GetInt("FightPet"));
        Assert.Equal(6, (int)TPCommonManager.s_fireAddOfPet);
        Assert.Equal("2120", GameObject.Find(Grid + "2/Fire/Data").GetComponent<UILabel>().text);

        // Clearing the shared table and rereading the wingman file shows the buy and upgrade were
        // saved: row 2 is the upgraded one and isOwn 1 marks it owned.
        TPCommonManager.s_wingmanInfo.Clear();
        XMLManager.GetInstances().ReadWingmanFile();
        Assert.Equal(2, TPCommonManager.s_wingmanInfo[2].seriaID);
        Assert.Equal(1, TPCommonManager.s_wingmanInfo[2].isOwn);

        host.Execute("tap " + "UI Root/PetUI/BottomLeft/down/return");
        host.Execute("wait 1");
        Assert.Contains("[screen opened] mainUI", m_printed);
        Assert.NotNull(GameObject.Find("Player/Plane101/anchor1/an1:1012"));
        Assert.Empty(m_errors);
    }

    [Fact]
    public void InAClassicGameTheFightingPetFliesBesideThePlaneAndFires()
    {
        // Pet 1 costs nothing to buy, as the theory below shows, so a player with no gold can
        // still buy it and set it to fight.
        Host host = OpenPets(0);
        host.Execute("tap " + Grid + "1/btn/Buy");
        host.Execute("tap " + Grid + "1/btn/Fight");
        host.Execute("tap " + "UI Root/PetUI/BottomLeft/down/return");
        host.Execute("wait 1");
        host.Execute("tap ClassicStartBtn");
        host.Execute("tap BeginBtn");
        host.Execute("wait 4");

        Transform player = GameObject.Find("FightCamera/TPPlayerManager/Player").transform;
        // The pet sits on anchor1 to the left and anchor2 to the right, 60 units to each side. For
        // each side, some live bullet must sit at exactly the plane's x plus that offset.
        foreach (float x in new[] { -60f, 60f })
        {
            Assert.NotNull(player.Find("anchor" + (x < 0 ? 1 : 2) + "/PetPlane1(Clone)"));
            Assert.Contains(GameObject.Find("Bullet").GetComponentsInChildren<TPBullet>(), b => b.m_alive && b.transform.position.x == player.position.x + x);
        }
        Assert.Empty(m_errors);
    }

    /// <summary>
    /// Pet 2 costs 20000, so 20000 buys it and 19999 does not. Pet 1 is free and its first upgrade
    /// costs 300, so 300 reaches seriaID 2 while 299 leaves it owned at 1. Whenever gold is left
    /// unchanged, the gold supply screen must have opened.
    /// </summary>
    [Theory]
    [InlineData(2, 20000, false, 0, 1, 1)]
    [InlineData(2, 19999, false, 19999, 1, 0)]
    [InlineData(1, 300, true, 0, 2, 1)]
    [InlineData(1, 299, true, 299, 1, 1)]
    public void BuyAndUpgradeTakeTheirGoldOrOpenTheGoldSupply(int pet, int gold, bool upgrade, int goldLeft, int seriaID, int owned)
    {
        Host host = OpenPets(gold);
        if (pet == 2)
            host.Execute("tap right");
        host.Execute("tap " + Grid + pet + "/btn/Buy");
        if (upgrade)
            host.Execute("tap " + Grid + pet + "/btn/Up");

        Assert.Equal(goldLeft, PlayerPrefs.GetInt("PlayerGold"));
        Assert.Equal(seriaID, TPCommonManager.s_wingmanInfo[pet].seriaID);
        Assert.Equal(owned, TPCommonManager.s_wingmanInfo[pet].isOwn);
        Assert.Equal(goldLeft == gold, m_printed.Contains("[screen opened] GoldSupplyUI"));
        Assert.Empty(m_errors);
    }

    [Theory]
    [InlineData(false, 1)]
    [InlineData(true, 11)]
    public void OneUpTakesThePetToTheLastRowOnlyWhenPaid(bool paid, int seriaID)
    {
        Host host = OpenPets(0);
        host.Execute("tap " + Grid + "1/btn/Buy");
        // Set after the buy, so the answer applies to the OneUp request.
        AndroidJavaObject.answerPaid = paid;
        host.Execute("tap " + Grid + "1/btn/OneUp");

        // A paid OneUp takes pet 1 from seriaID 1 to 11, and an unpaid one leaves it at 1. The pay
        // flag is cleared in both cases, and the OneUp button is hidden only after a paid answer.
        Assert.Equal(seriaID, TPCommonManager.s_wingmanInfo[1].seriaID);
        Assert.False(TPCommonManager.s_isPayObject);
        Assert.Equal(paid, Host.FindActive("OneUp") == null);
    }

    /// <summary>Nothing in the game opens the shard dialog, so the test opens it as TPUIManager would.</summary>
    [Theory]
    [InlineData(100, 3, 80)]
    [InlineData(15, 1, 15)]
    public void TheShardDialogBuysWithDiamondsOrSaysThereAreTooFew(int diamonds, int shards, int diamondsLeft)
    {
        Host host = StartGame("{\"NewPlayer\": 1, \"FirstLogin\": 1, \"PlayerDiamond\": " + diamonds + "}");
        host.Execute("wait 3");
        // The player starts with one type-3 shard. The dialog's fields are then set by hand to
        // sell 2 shards at 10 diamonds each, 20 in all. So 100 diamonds buys them and leaves 80,
        // while 15 is too few.
        TPCommonManager.s_debris[3] = new TPDebris { debrisID = 3, number = 1 };
        TPBuyDebrisShow dialog = TPCommonManager.s_ZenviRioManager.OnBuyDebrisUI().GetComponent<TPBuyDebrisShow>();
        dialog.m_debrisID = 3;
        dialog.m_debrisNum = 2;
        dialog.m_debrisPrice = 10;
        host.Execute("wait 0.1");
        host.Execute("tap btnBuy");

        Assert.Equal(shards, TPCommonManager.s_debris[3].number);
        Assert.Equal(diamondsLeft, (int)TPCommonManager.s_diamondCount);
        // The dialog closes only after a successful purchase, and then rereading the shard file
        // must give the saved total of 3.
        Assert.Equal(diamonds != diamondsLeft, m_printed.Contains("[screen closed] BuyDebrisShow"));
        if (diamonds != diamondsLeft)
        {
            TPCommonManager.s_debris.Clear();
            XMLManager.GetInstances().ReadDebrisFile();
            Assert.Equal(3, TPCommonManager.s_debris[3].number);
        }
        Assert.Empty(m_errors);
    }
}
