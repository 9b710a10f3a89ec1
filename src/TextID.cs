/*
 * Gives each piece of localized text a fixed numeric key, set explicitly so that gaps and
 * reordering never shift an existing key.
 */
using UnityEngine;

public enum TextID
{
    Chinese=100,
    Setting=101,
    PurchaseSuccess=102,
    PurchaseFailed = 103,
    Trapped = 104,
    GoldUseTip=105,
    WatchAD=106,
    NoVideo=107,
    VideoNotReady=108,//No video availalbe.
    UseGoldSkip=109,
    GetGold=110,
    GoldNotEnough=111,
    ConnectionFailed=112,
    
    Congratulations=114,
    finishedPuzzles=115,
    RestoreSuccess=116,
    RestoreFailed=117,
    AfterGold=118,
    Language=119,
    Sound=120,
   
    Store=124,
    提示 = 126,


    /// <summary>
    /// A second block of keys starts at 200, apart from the 100 range.
    /// </summary>
    RestorePurchase=200,
	Yes=202,   
	Cancel=203,
	BuyGolds=204,
	FreeGold=205,
	Skip=208,
	Homepage=211,
}
