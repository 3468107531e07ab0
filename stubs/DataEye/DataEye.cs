// Stand-in for the DataEye analytics SDK (its enums, DCAccountType and the rest, are in src/):
// every call prints one line and reaches no server.
using System;

public static class DCAgent
{
    /// <summary>
    /// Each call is only turned into text here, and a null string prints as nothing. No arguments
    /// are checked and nothing is kept between calls, so onPause and onResume bound no session.
    /// </summary>
    internal static void Report(string call)
    {
        Console.WriteLine("DataEye " + call);
    }

    public static void onResume()
    {
        Report("DCAgent.onResume()");
    }

    public static void onPause()
    {
        Report("DCAgent.onPause()");
    }
}

public static class DCCoin
{
    public static void gain(string reason, string coinType, long gain, long left)
    {
        DCAgent.Report("DCCoin.gain(" + reason + ", " + coinType + ", " + gain + ", " + left + ")");
    }

    public static void lost(string reason, string coinType, long lost, long left)
    {
        DCAgent.Report("DCCoin.lost(" + reason + ", " + coinType + ", " + lost + ", " + left + ")");
    }
}

public static class DCItem
{
    public static void get(string itemId, string itemType, int itemCount, string reason)
    {
        DCAgent.Report("DCItem.get(" + itemId + ", " + itemType + ", " + itemCount + ", " + reason + ")");
    }

    public static void consume(string itemId, string itemType, int itemCount, string reason)
    {
        DCAgent.Report("DCItem.consume(" + itemId + ", " + itemType + ", " + itemCount + ", " + reason + ")");
    }
}

public static class DCLevels
{
    public static void begin(int levelIndex, string levelId)
    {
        DCAgent.Report("DCLevels.begin(" + levelIndex + ", " + levelId + ")");
    }

    public static void complete(string levelId)
    {
        DCAgent.Report("DCLevels.complete(" + levelId + ")");
    }

    public static void fail(string levelId, string failPoint)
    {
        DCAgent.Report("DCLevels.fail(" + levelId + ", " + failPoint + ")");
    }
}

public static class DCVirtualCurrency
{
    public static void onChargeOnlySuccess(double currencyAmount, string currencyType, string paymentType)
    {
        DCAgent.Report("DCVirtualCurrency.onChargeOnlySuccess(" + currencyAmount + ", " + currencyType + ", " + paymentType + ")");
    }
}

namespace DataEyeMission
{
    /// <summary>The SDK's mission namespace; two scripts name it in a using directive and call nothing in it.</summary>
    public static class DCTask
    {
    }
}
