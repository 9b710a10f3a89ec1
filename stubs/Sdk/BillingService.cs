/*
 * Stands in for the store's billing service (in-app purchases). It answers unpaid: a purchase and a
 * restore fail. Only tests may switch it to paid (Paid is internal; Game.Tests sees it).
 */
using System;

public static class BillingService
{
    internal static bool Paid;

    public static string GetPrice(string productId) { return "¥12.00"; }

    public static void Purchase(string productId, Action<bool> onDone) { onDone(Paid); }

    public static void Restore(Action<bool> onDone) { onDone(Paid); }
}
