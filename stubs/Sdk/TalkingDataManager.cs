// Stand-in for the game's TalkingData analytics wrapper (TalkingDataManager): records each event instead of sending it.
using System.Collections.Generic;
using UnityEngine;

public static class TalkingDataManager
{
    /// <summary>
    /// Every event the game reported, as "Name(arg, ...)"
    /// </summary>
    public static List<string> Events = new List<string>();

    private static void Record(string name, params object[] args)
    {
        string e = name + "(" + string.Join(", ", args) + ")";
        Events.Add(e);
        Debug.Log("TalkingData: " + e);
    }

    /// <summary>
    /// Session start on Android, once the billing channel is known
    /// </summary>
    public static void AndroidStar()
    {
        Record("AndroidStar");
    }

    public static void EnterLevel(string level)
    {
        Record("EnterLevel", level);
    }

    public static void FailedLevel(string level, string cause)
    {
        Record("FailedLevel", level, cause);
    }

    public static void PassLevel(string level)
    {
        Record("PassLevel", level);
    }

    public static void NotifPassLevelInfo(int stars, int deaths, string level, int seconds)
    {
        Record("NotifPassLevelInfo", stars, deaths, level, seconds);
    }

    /// <summary>
    /// Item bought with coins
    /// </summary>
    public static void MoneyBuyItme(string item, int count, int coins, string level)
    {
        Record("MoneyBuyItme", item, count, coins, level);
    }

    /// <summary>
    /// Bought item used in a level
    /// </summary>
    public static void UseMoneyItme(string item, string level)
    {
        Record("UseMoneyItme", item, level);
    }

    /// <summary>
    /// Free item used in a level
    /// </summary>
    public static void UseFreeItme(string item, string level)
    {
        Record("UseFreeItme", item, level);
    }

    public static void PayRequest(string orderId, string product, double price, string currency, double virtualMoney, string channel)
    {
        Record("PayRequest", orderId, product, price, currency, virtualMoney, channel);
    }

    public static void PaySuccess(string orderId)
    {
        Record("PaySuccess", orderId);
    }
}
