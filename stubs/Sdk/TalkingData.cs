/*
 * Stands in for the TalkingData Game Analytics SDK. Nothing is sent: every call is recorded as one
 * line in TalkingDataGA.Events, where the host and tests can read it back.
 */
using System.Collections.Generic;

/// <summary>
/// Records each analytics call as one text line in TalkingDataGA.Events instead of sending it;
/// OnEvent drops its parameters, OnChargeRequest drops the virtual amount and payment type, and
/// GetDeviceId always returns "device".
/// </summary>
public enum AccountType
{
    ANONYMOUS,
}

public class TalkingDataGA
{
    public static List<string> Events = new List<string>();

    public static void OnStart(string appId, string channelId) { Events.Add("OnStart " + appId + " " + channelId); }
    public static string GetDeviceId() { return "device"; }
    public static void OnEvent(string actionId, Dictionary<string, object> parameters) { Events.Add("OnEvent " + actionId); }
}

public class TDGAAccount
{
    public static TDGAAccount SetAccount(string accountId) { TalkingDataGA.Events.Add("SetAccount " + accountId); return new TDGAAccount(); }
    public void SetAccountType(AccountType type) { TalkingDataGA.Events.Add("SetAccountType " + type); }
    public void SetGameServer(string gameServer) { TalkingDataGA.Events.Add("SetGameServer " + gameServer); }
    public void SetLevel(int level) { TalkingDataGA.Events.Add("SetLevel " + level); }
}

public class TDGAMission
{
    public static void OnBegin(string missionId) { TalkingDataGA.Events.Add("OnBegin " + missionId); }
    public static void OnCompleted(string missionId) { TalkingDataGA.Events.Add("OnCompleted " + missionId); }
    public static void OnFailed(string missionId, string cause) { TalkingDataGA.Events.Add("OnFailed " + missionId + " " + cause); }
}

public class TDGAVirtualCurrency
{
    public static void OnReward(double currencyAmount, string reason) { TalkingDataGA.Events.Add("OnReward " + currencyAmount + " " + reason); }
    public static void OnChargeRequest(string orderId, string iapId, double currencyAmount, string currencyType, double virtualCurrencyAmount, string paymentType) { TalkingDataGA.Events.Add("OnChargeRequest " + orderId + " " + iapId + " " + currencyAmount + " " + currencyType); }
    public static void OnChargeSuccess(string orderId) { TalkingDataGA.Events.Add("OnChargeSuccess " + orderId); }
}

public class TDGAItem
{
    public static void OnPurchase(string item, int itemNumber, double priceInVirtualCurrency) { TalkingDataGA.Events.Add("OnPurchase " + item + " " + itemNumber); }
}
