/*
 * On the scene's GameManager object: Start boots the game (texts, tips, analytics, sound, delayed
 * actions, the start window). StartMission and BackToStart go from screen to screen. During a
 * mission, sending the app to the background opens the pause window, and the back key pauses and
 * asks whether to go home.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{
    public static GameManager Instance { get; private set; }

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        gameObject.AddComponent<CoroutineManager>();
        gameObject.AddComponent<SoundManager>();
        LanguageManager.Instance.GetLanguageInfo();
        TipManager.Instance.Init(AssetBundleManager.Instance.LoadAsset<TextAsset>(AssetBundleNames.gamedatas, "TipConfig"));
        StartTalkingData.Instance.Init();
        WindowManager.Instance.OpenWindow<Window_Start>(WindowName.Window_Start);
    }

    public void StartMission(MissionName name)
    {
        MissionManager.Instance.CloseMission();
        WindowManager.Instance.CloseWindow(WindowName.Window_Start);
        WindowManager.Instance.OpenWindow<Window_Bag>(WindowName.Window_Bag);
        MissionManager.Instance.OpenMission(name);
    }

    public void BackToStart()
    {
        MissionManager.Instance.CloseMission();
        WindowManager.Instance.CloseWindow(WindowName.Window_Bag);
        WindowManager.Instance.CloseWindow(WindowName.Window_Result);
        WindowManager.Instance.OpenWindow<Window_Start>(WindowName.Window_Start);
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape) && IsPlaying() && Time.timeScale > 0)
        {
            GameDataManager.GamePause(0, true);
            WindowManager.Instance.OpenWindow<Window_CW>(WindowName.Window_CW).BackToHome();
        }
    }

    void OnApplicationPause(bool pause)
    {
        if (pause && IsPlaying())
            WindowManager.Instance.OpenWindow<Window_Pause>(WindowName.Window_Pause);
    }

    // A mission is under way and takes input: not in its intro, a chat or its ending.
    private bool IsPlaying()
    {
        MissionBase mission = MissionManager.Instance.m_MissionNow;
        return mission != null && !mission.isEnd && !UIRoot.Instance.m_LoadingBg.raycastTarget;
    }
}
