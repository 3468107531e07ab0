/*
 * Checks three engine-loop timing rules that the game's scripts depend on. Start runs before the
 * first Update, Invoke delays count scaled time, and a destroyed object lingers until the frame
 * ends. Each test drives EngineLoop or the Host directly, then inspects the objects.
 */
using UnityEngine;
using Xunit;

/// <summary>The player-loop rules that the game's scripts rest on, met through those scripts.</summary>
public class LoopRuleTests : GameTest
{
    [Fact]
    public void StartRunsBeforeTheFirstUpdate()
    {
        // Moving the clock to 5 s before the object exists means a destroy timer counted from
        // clock zero would already be over. The object surviving 0.5 s shows the count starts at
        // its Start.
        EngineLoop.Run(5f);
        GameObject go = new GameObject("Shot");
        go.AddComponent<TPObjComponent>().m_destroyTime = 1f;

        EngineLoop.Run(0.5f);
        Assert.True(go);
        EngineLoop.Run(1f);
        Assert.False(go);
    }

    [Fact]
    public void InvokeWaitsOnScaledTime()
    {
        Host host = StartGame("{\"NewPlayer\": 1, \"FirstLogin\": 1}");
        // At half speed, 3 s of wall time is 1.5 s of game time and 4.1 s is about 2.05 s, so the
        // menu's delayed opening falls between those two scaled times.
        Time.timeScale = 0.5f;

        host.Execute("wait 3");
        Assert.DoesNotContain("[screen opened] mainUI", m_printed);
        host.Execute("wait 1.1");
        Assert.Contains("[screen opened] mainUI", m_printed);
    }

    [Fact]
    public void ADestroyedObjectLingersToTheEndOfTheFrameThenEqualsNull()
    {
        GameObject parent = new GameObject("Score");
        GameObject[] digits = { new GameObject("1"), new GameObject("2"), new GameObject("3") };
        foreach (GameObject digit in digits)
            digit.transform.parent = parent.transform;

        TPImageReplaceWord.DeleteAllChild(parent);
        Assert.Equal(3, parent.transform.childCount);
        Assert.True(digits[2] != null);

        EngineLoop.Frame();
        Assert.Equal(0, parent.transform.childCount);
        Assert.True(digits[0] == null);
        Assert.False(digits[2]);
    }
}
