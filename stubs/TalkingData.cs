// Stand-in for the TalkingData analytics service: each call prints the event it would send.
using System;
using System.Collections.Generic;

public static class TDGAItem
{
    public static void OnPurchase(string item, int number, double price) => Console.WriteLine($"analytics purchase {item} x{number} {price}");
}

public static class TDGAVirtualCurrency
{
    public static void OnReward(double amount, string reason) => Console.WriteLine($"analytics reward {amount} {reason}");
}

public static class TalkingDataGA
{
    public static void OnEvent(string id, Dictionary<string, object> data) => Console.WriteLine($"analytics event {id}");
}
