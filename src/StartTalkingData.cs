/*
 * Starts TalkingData analytics once the device has network access, then reports accounts, levels
 * and ad rewards. Init starts at once if the network is reachable. Otherwise it turns on a
 * FixedUpdate poll that checks reachability every three seconds. The first successful check picks
 * the sales channel, calls TalkingDataGA.OnStart, sets the anonymous account and stops the
 * polling. The mission and ad reporters are static methods that go through Instance.
 */
using System.Collections.Generic;
using UnityEngine;

///<summary>
/// 用于游戏统计相关
///</summary>
public class StartTalkingData : MonoBehaviour
{

    #region Manager

    private static StartTalkingData m_Instance;

    public static StartTalkingData Instance
    {
        get
        {
            if (m_Instance == null)
            {
                // On first access, the component is created on GameManager's object.
                m_Instance = GameManager.Instance.gameObject.AddComponent<StartTalkingData>();
            }
            return m_Instance;
        }
    }

    #endregion

    private bool isTimer;
    private bool IsHaveNetWork;
    private bool IsStartTalking;
    /// <summary>
    /// nextCheckTime is the Time.time of the next network check, or 0 once that time has passed.
    /// </summary>
    private float nextCheckTime;
    /// <summary>
    /// 平台
    /// </summary>
    private string Plaform;

    /// <summary>
    /// 初始化统计信息
    /// </summary>
    public void Init()
    {
        if (Instance == null)
        {
            return;
        }
        Debug.Log("   统计初始化   ");

        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            //当网络不可用的时候
            nextCheckTime = 3f;
            isTimer = true;
        }
        else
        {
            IsHaveNetWork = true;
            //当网络可用的时候
            CheckNetWorkStartTalkingData();
        }
    }

    private void FixedUpdate()
    {

        // Once the due time passes, nextCheckTime becomes 0. A check then runs while polling is on,
        // and the next one is scheduled 3 seconds later.
        if (nextCheckTime - Time.time < 0)
        {
            nextCheckTime = 0;
        }
        if (nextCheckTime == 0 && isTimer)
        {
            HaveNetWork();
            nextCheckTime = Time.time + 3f;
        }
    }

    private void HaveNetWork()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            //当网络不可用的时候
            IsHaveNetWork = false;
        }
        else
        {
            IsHaveNetWork = true;
            CheckNetWorkStartTalkingData();
        }
    }


    private void CheckNetWorkStartTalkingData()
    {
        // IsStartTalking makes sure OnStart runs only once, and clearing isTimer stops the
        // polling.
        if (IsHaveNetWork && !IsStartTalking)
        {

            OnStartTalkingData();
            isTimer = false;
            IsStartTalking = true;
        }
    }

    private void OnStartTalkingData()
    {
        // Channels are checked in this order and the first true flag wins. If none is set, Plaform
        // stays null.
        if (GameDataManager.IsGoogle)
        {
            Plaform = "Google";
        }
        else if (GameDataManager.IsOppo)
        {
            Plaform = "Oppo";
        }
        else if (GameDataManager.IsVivo)
        {
            Plaform = "Vivo";
        }
        else if (GameDataManager.IsTapTap)
        {
            Plaform = "TapTap";
        }
        Debug.Log(" 渠道 " + Plaform);
        TalkingDataGA.OnStart("YOUR_TALKINGDATA_APP_ID", Plaform);
        SetAccount();
    }


    /// <summary>
    /// 设置账户信息
    /// </summary>
    public void SetAccount()
    {

        Debug.Log("TalkingDataGA.GetDeviceId()" + TalkingDataGA.GetDeviceId() + "CurrentBundleVersion.version" + CurrentBundleVersion.version);

        // The device ID is used as an anonymous account, and the bundle version is stored as its
        // game server.
        TDGAAccount account = TDGAAccount.SetAccount(TalkingDataGA.GetDeviceId());
        account.SetAccountType(AccountType.ANONYMOUS);
        account.SetGameServer(CurrentBundleVersion.version);
    }

    public void SetLevel(int level)
    {
        // Level reports are dropped until analytics has started.
        if (IsStartTalking && Instance != null)
        {
            TDGAAccount account = TDGAAccount.SetAccount(TalkingDataGA.GetDeviceId());
            account.SetAccountType(AccountType.ANONYMOUS);
            account.SetLevel(level);
        }
    }

    /// <summary>
    /// 开始任务
    /// </summary>
    public static void TalkingDataBegin()
    {
        int NowMission = (int)MissionManager.Instance.m_MissionNow.m_MissionName;
        if (Instance != null)
        {
            // Missions are named in groups of three. For example, NowMission 7 gives 7/3+1 = 3 and
            // 7%3+1 = 2, which is reported as "关卡3-2".
            int game = NowMission / 3 + 1;
            int difficulty = NowMission % 3 + 1;
            TDGAMission.OnBegin("关卡" + game + "-" + difficulty);
        }
    }

    /// <summary>
    /// 任务成功
    /// </summary>
    public static void TalkingDataSuccess()
    {
        int NowMission = (int)MissionManager.Instance.m_MissionNow.m_MissionName;
        if (Instance != null)
        {
            int game = NowMission / 3 + 1;
            int difficulty = NowMission % 3 + 1;
            TDGAMission.OnCompleted("关卡" + game + "-" + difficulty);
        }
    }

    /// <summary>
    /// 任务失败
    /// </summary>
    public static void TalkingDataFailed()
    {
        int NowMission = (int)MissionManager.Instance.m_MissionNow.m_MissionName;
        if (Instance != null)
        {
            int game = NowMission / 3 + 1;
            int difficulty = NowMission % 3 + 1;
            TDGAMission.OnFailed("关卡" + game + "-" + difficulty, "关卡失败");
        }
    }

    /// <summary>
    /// 游戏中观看视频双倍奖励
    /// </summary>
    public static void TalkingDataWatchAd(int NowMission)
    {
        // Each ad reward logs 1.0 virtual currency, a counted event and an item purchase whose
        // name carries the mission.
        if (Instance != null)
        {
            TDGAVirtualCurrency.OnReward(1.0, "看广告得金币");
            Dictionary<string, object> data = new Dictionary<string, object>();
            data.Add("看广告得金币", 1);
            TalkingDataGA.OnEvent("看广告得金币", data);
            TDGAItem.OnPurchase("看广告提示_关卡" + NowMission, 1, 1.0);
        }
    }

    /// <summary>
    /// 游戏中观看视频双倍奖励
    /// </summary>
    public static void TalkingDataWatchAd(int CollectIndex, string Collect)
    {
        if (Instance != null)
        {
            TDGAVirtualCurrency.OnReward(1.0, "看广告得金币");
            Dictionary<string, object> data = new Dictionary<string, object>();
            data.Add("看广告得金币", 1);
            TalkingDataGA.OnEvent("看广告得金币", data);
            // This overload names the item by the collection label and its index instead of by
            // mission.
            TDGAItem.OnPurchase("看广告提示_" + Collect + "成就ID" + CollectIndex, 1, 1.0);
        }
    }

}
