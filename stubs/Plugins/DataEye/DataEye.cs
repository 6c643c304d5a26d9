// Stand-in for the DataEye analytics SDK (DCAgent, DCAccount, DCCoin, DCEvent, DCVirtualCurrency): every call is recorded in DCAgent.Calls and logged, nothing is sent.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

public class DCAgent
{
    // One line a call, e.g. "DCCoin.gain(reason, coinType, 10, 30)", in call order.
    public static List<string> Calls = new List<string>();

    private static readonly DCAgent Instance = new DCAgent();

    public static DCAgent getInstance()
    {
        return Instance;
    }

    public void initWithAppIdAndChannelId(string appId, string channelId)
    {
        Record("DCAgent.initWithAppIdAndChannelId", appId, channelId);
    }

    public static void onKillProcessOrExit()
    {
        Record("DCAgent.onKillProcessOrExit");
    }

    internal static void Record(string call, params object[] args)
    {
        string line = call + "(" + string.Join(", ", args.Select(a => a == null ? "null" : Convert.ToString(a, CultureInfo.InvariantCulture))) + ")";
        lock (Calls)
        {
            Calls.Add(line);
        }
        Debug.Log("DataEye: " + line);
    }
}

public class DCAccount
{
    public static void addTag(string tag, string subTag)
    {
        DCAgent.Record("DCAccount.addTag", tag, subTag);
    }
}

public class DCCoin
{
    public static void gain(string reason, string coinType, long gain, long left)
    {
        DCAgent.Record("DCCoin.gain", reason, coinType, gain, left);
    }

    public static void lost(string reason, string coinType, long lost, long left)
    {
        DCAgent.Record("DCCoin.lost", reason, coinType, lost, left);
    }
}

public class DCEvent
{
    public static void onEvent(string eventId, Dictionary<string, string> map)
    {
        string entries = map == null ? "null" : "{" + string.Join(", ", map.Select(e => e.Key + "=" + e.Value)) + "}";
        DCAgent.Record("DCEvent.onEvent", eventId, entries);
    }
}

public class DCVirtualCurrency
{
    public static void paymentSuccess(string orderId, string iapId, double currencyAmount, string currencyType, string paymentType)
    {
        DCAgent.Record("DCVirtualCurrency.paymentSuccess", orderId, iapId, currencyAmount, currencyType, paymentType);
    }
}
