/*
 * Checks the game's table data and saved files: the plane upgrade rows that TPDataManager loads,
 * the rounding and cap that TPCommonManager puts on score bonuses, the parse of a server bonus
 * string under a decimal-comma culture, and wingman and shard records written to XML and read
 * back. Some tests set static TPCommonManager fields that later tests would also see, so the bonus
 * test resets its field in a finally block.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class DataTests : GameTest
{
    [Fact]
    public void PlaneUpgradeTableGivesEachLevelsCostAndStats()
    {
        TPPlaneDataInfo level4 = TPDataManager.Instance().m_planeData[101].m_levelMoney[4];
        // Level 4 of plane 101 keeps its upgrade cost as the string "500", beside numeric stats.
        Assert.Equal("500", level4.nextMoney);
        Assert.Equal(2400, level4.fireAdd);
        Assert.Equal(6000, level4.bombHit);
        Assert.Equal(6.00f, level4.time);
        Assert.Equal(11, TPDataManager.Instance().m_planeData[103].m_levelMoney.Count);
        Assert.False(TPDataManager.Instance().m_buyPlaneMoney.ContainsKey(101));
    }

    [Fact]
    public void ScoreBonusIsCappedAtOneAndAHalfAndRoundedToTwoPlaces()
    {
        // Writing 1.237 reads back as 1.24, and writing 2 reads back as 1.5, so the setter rounds
        // to two places and caps at 1.5.
        TPCommonManager.s_scoresBonus_a2 = 1.237f;
        Assert.Equal(1.24f, (float)TPCommonManager.s_scoresBonus_a2);
        TPCommonManager.s_scoresBonus_a3 = 2f;
        Assert.Equal(1.5f, (float)TPCommonManager.s_scoresBonus_a3);
    }

    [Fact]
    public void TheServersGoldBonusReadsTheSameOnADeviceWithADecimalComma()
    {
        try
        {
            // The gold multiplier goes from 1 to 1.5 and the score multiplier stays at 1, whatever
            // decimal separator the culture uses.
            OnADecimalCommaDevice(() => TPCommonManager.GetAddition("G|0.5"));
            Assert.Equal(1.5f, (float)TPCommonManager.s_goldAddition);
            Assert.Equal(1f, (float)TPCommonManager.s_scoreAddition);
        }
        finally
        {
            TPCommonManager.s_goldAddition = 1;
        }
    }

    [Fact]
    public void WingmenAndShardsAreKeptInFilesAndAnUpgradeTakesTheNextTableRow()
    {
        TPDataManager.Instance().OnInitWingmanData();
        Assert.Equal(4, TPCommonManager.s_wingmanInfo.Count);
        TPWingman second = TPCommonManager.s_wingmanInfo[2];
        Assert.Equal(0, second.level);
        Assert.Equal(20000, second.goldbuy);

        // An upgrade moves the wingman one row on in its table, as TPItemComponent does it.
        second.isOwn = 1;
        // Only seriaID is raised here; the write is what brings level 1 and fireNum 2120 in from
        // the next row.
        TPCommonManager.s_wingmanInfo[2].seriaID++;
        XMLManager.GetInstances().WriteWingmanFile(2);
        Assert.Equal(1, TPCommonManager.s_wingmanInfo[2].level);
        Assert.Equal(2120, TPCommonManager.s_wingmanInfo[2].fireNum);
        TPCommonManager.s_debris[3] = new TPDebris { debrisID = 3, number = 7 };
        XMLManager.GetInstances().WriteDebrisFile();

        // Both dictionaries are emptied first, so the asserts below see only what the files held.
        TPCommonManager.s_wingmanInfo.Clear();
        TPCommonManager.s_debris.Clear();
        XMLManager.GetInstances().ReadWingmanFile();
        XMLManager.GetInstances().ReadDebrisFile();
        Assert.Equal(1, TPCommonManager.s_wingmanInfo[2].level);
        Assert.Equal(1, TPCommonManager.s_wingmanInfo[2].isOwn);
        Assert.Equal(0, TPCommonManager.s_wingmanInfo[1].isOwn);
        Assert.Equal(7, TPCommonManager.s_debris[3].number);
        Assert.True(File.Exists(Path.Combine(m_dir, "Wingman.xml")));
    }

    [Fact]
    public void AWingmanPastTheLastRowStaysAtMaxLevel()
    {
        TPDataManager.Instance().OnInitWingmanData();
        // Row 15 lies past the end of the table, so the write leaves the wingman at level 10 with
        // isMax set.
        TPCommonManager.s_wingmanInfo[1].seriaID = 15;
        XMLManager.GetInstances().WriteWingmanFile(1);
        Assert.Equal(10, TPCommonManager.s_wingmanInfo[1].level);
        Assert.Equal(1, TPCommonManager.s_wingmanInfo[1].isMax);
    }
}
