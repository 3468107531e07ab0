using UnityEngine;
using Xunit;

public class GuideTests : GameTest
{
    /// <summary>A first launch plays level 13's guide: the pet at step 3, a bomb at step 4, the gifts
    /// and the main menu at step 5, with NewPlayer written; the player can't be hit meanwhile.</summary>
    [Fact]
    public void ANewPlayersGuideGivesPetBombAndGiftsThenOpensTheMainMenu()
    {
        TPCommonManager.OnResetOfPlayerData();
        Host host = StartGame();
        host.Execute("wait 40");
        Assert.Equal(13, Application.loadedLevel);
        Assert.Equal(0f, Time.timeScale);
        GameObject player = GameObject.Find("FightCamera/TPPlayerManager/Player");
        player.GetComponent<TPPlayerPlane>().OnHittedByPlane(1000);
        host.Execute("tap btnF1");
        Assert.True(player.transform.Find("anchor1").gameObject.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("FightPet"));

        // Bombs that the enemies drop add to the count meanwhile.
        host.Execute("wait 70");
        int boom = PlayerPrefs.GetInt("PlayerBoom");
        host.Execute("tap btnF1");
        Assert.Equal(boom + 1, PlayerPrefs.GetInt("PlayerBoom"));
        host.Execute("tap boomShow");
        Assert.Equal(boom, PlayerPrefs.GetInt("PlayerBoom"));
        Assert.True(player.activeInHierarchy);

        host.Execute("wait 50");
        boom = PlayerPrefs.GetInt("PlayerBoom");
        host.Execute("tap btnF1");
        host.Execute("wait 1");
        Assert.Contains("[screen opened] mainUI", m_printed);
        Assert.Equal(new[] { 1, 3500, 2, boom + 2 }, new[] { PlayerPrefs.GetInt("NewPlayer"), PlayerPrefs.GetInt("PlayerGold"), PlayerPrefs.GetInt("PlayerLive"), PlayerPrefs.GetInt("PlayerBoom") });
        Assert.False(TPCommonManager.s_isPlayerNoHit);
        Assert.Empty(m_errors);
    }
}
