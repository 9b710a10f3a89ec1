/*
 * Shows the end-of-mission screen in success, failure or all-levels-passed form, and saves
 * progress when a mission succeeds. Game code calls the static Succ, Fail and PassAll, which
 * obtain the window through WindowManager.OpenWindow and then call the matching instance method;
 * Succ diverts to PassAll the first time the medal count reaches 24. Buttons restart, go on to the
 * difficulty picker, return home, or open store pages chosen by platform flags in GameDataManager.
 * Close stops looping effects and hides the fail overlay and clue ad left by the failure view.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Window_Result : WindowBase
{
	public GameObject m_NextGo;

	public GameObject[] m_ResultGos;

	public RectTransform SuccessImage;

	public RectTransform FailImage;

	/// <summary>
	/// Count of MissionName values, read once in Init.
	/// </summary>
	private int m_MaxMissionIndex;

	/// <summary>
	/// Index of the fail animation currently shown, or -1 before any; WhichFail uses it to turn the
	/// previous one off.
	/// </summary>
	private int m_Before = -1;

	public GameObject PassLevelPanel;

	public Image[] m_FailAnim;

	private int ClickFail = -1;

	public Image BlackLine;

	public GameObject m_OtherButton;

	public Text[] m_ButtonText;

	public Image m_CollectImage;

	public Sprite[] m_CollectSprites;

	public Image NewImage;

	public Text ProgressText;

	public Text MoreText;

	public Text MoreGameText;

	public Text[] OtherGameText;

	public Image MoreGameImage;

	public Sprite[] MoreGameSprites;

	public GameObject MoreGamePanel;

	public RectTransform BackButton;

	public GameObject BtnTapTap;

	public override void Init(WindowName Name)
	{
		base.Init(Name);
		m_MaxMissionIndex = Enum.GetValues(typeof(MissionName)).Length;
	}

	public override void Open()
	{
		base.Open();
		UIRoot.Instance.m_LoadingBg.raycastTarget = false;
		m_ButtonText[0].SetText(TextID.Homepage);
		m_ButtonText[1].text = LanguageManager.Instance.GetText("212");
		m_ButtonText[2].text = LanguageManager.Instance.GetText("214");
		m_ButtonText[3].text = LanguageManager.Instance.GetText("215");
		// Shows the collectible badge queued by gameplay, then clears the queue so the next
		// opening does not show it again.
		WhichCollect(GameDataManager.IsCollectActive, GameDataManager.WhichCollect);
		GameDataManager.IsCollectActive = false;
		GameDataManager.WhichCollect = 0;
	}

	public override void Close()
	{
		base.Close();
		AdManager.Instance.HideClueAd();
		SoundManager.Instance.StopEffectLoop();
		BlackLine.InVisiable();
	}

	public void Success(bool IsSkip = false)
	{
		// MissionName is zero-based, so missionNumber is one-based and is also the index of the
		// next mission, e.g. mission 4 gives missionNumber 5, unlocks MissionUnLock5 and marks
		// MissionFinish4.
		int missionNumber = (int)MissionManager.Instance.m_MissionNow.m_MissionName + 1;
		if (missionNumber > GameDataManager.Mission)
		{
			GameDataManager.Mission = missionNumber;
			StartTalkingData.Instance.SetLevel((int)MissionManager.Instance.m_MissionNow.m_MissionName + 2);
		}
		GameDataManager.SaveSetting("MissionUnLock" + missionNumber, "1");
		// A medal is earned only on the first real completion; a skipped level (IsSkip) or a
		// repeat win adds none.
		if (!GameDataManager.GetSetttingData("MissionFinish" + (missionNumber - 1)) && !IsSkip)
		{
			GameDataManager.SaveSetting("MissionFinish" + (missionNumber - 1), "1");
			GameDataManager.Medal++;
		}
		// Medal thresholds 12 and 24 save collectibles 22 and 23, and both saves repeat on every
		// success once reached.
		if (GameDataManager.Medal >= 12)
		{
			GameDataManager.SaveCollect("Collect" + 22, "1");
		}
		if (GameDataManager.Medal >= 24)
		{
			GameDataManager.SaveCollect("Collect" + 23, "1");
		}
		PassLevelPanel.SetActive(false);
		m_ResultGos[0].SetActive(true);
		m_ResultGos[1].SetActive(false);
		m_NextGo.SetActive(true);
		SoundManager.Instance.PlayEffect(SoundName.effect_success);
	}

	public void Failed()
	{
		m_ResultGos[1].SetActive(true);
		m_ResultGos[0].SetActive(false);
		PassLevelPanel.SetActive(false);
		SoundManager.Instance.PlayEffect(SoundName.effect_failed);
	}

	public void Btn_Restart()
	{
		SoundManager.Instance.PlayEffect(SoundName.effect_button);
		Close();
		GameManager.Instance.StartMission(MissionManager.Instance.m_MissionNow.m_MissionName);
		GameDataManager.GamePause(1, true);
	}

	public void Btn_Next()
	{
		int missionIndex = (int)MissionManager.Instance.m_MissionNow.m_MissionName;
		SoundManager.Instance.PlayEffect(SoundName.effect_button);
		WindowManager.Instance.OpenWindow<Window_Difficulty>(WindowName.Window_Difficulty).GameDifficulty(missionIndex);
	}

	public void Btn_Other()
	{
		SoundManager.Instance.PlayEffect(SoundName.effect_button);
		GameManager.Instance.BackToStart();
		Close();
	}

	public void Btn_Tip()
	{
		SoundManager.Instance.PlayEffect(SoundName.effect_button);
		WindowManager.Instance.OpenWindow<Window_AlreadyBuyTip>(WindowName.Window_AlreadyBuyTip);
	}

	public void PassAllLevel()
	{
		// Google and iOS builds use sprite 0; the other store flags use sprite 1, and one of them
		// also hides BtnTapTap.
		if (GameDataManager.IsGoogle || GameDataManager.IsIOS)
		{
			MoreGameImage.sprite = MoreGameSprites[0];
			MoreGameImage.SetNativeSize();
		}
		else if (GameDataManager.Is3839)
		{
			BtnTapTap.SetActive(false);
			MoreGameImage.sprite = MoreGameSprites[1];
			MoreGameImage.SetNativeSize();
		}
		else if (GameDataManager.IsTapTap)
		{
			MoreGameImage.sprite = MoreGameSprites[1];
			MoreGameImage.SetNativeSize();
		}
		SetBackButtonScale();
		PassLevelPanel.SetActive(true);
		SoundManager.Instance.PlayEffect(SoundName.effect_success);
		// This flag stops Succ from diverting to PassAll again on later wins.
		if (!GameDataManager.GetSetttingData("PassAllLevel"))
		{
			GameDataManager.SaveSetting("PassAllLevel", "1");
		}
	}

	private void SetBackButtonScale()
	{
		// Zero-duration tweens apply at once: aspect 2 or more gives scale 1 at (30, -30),
		// anything else scale 0.8 at (30, -5).
		if (GameDataManager.ScreenAspect >= 2f)
		{
			ShortcutExtensions.DOScale(BackButton, new Vector3(1f, 1f, 1f), 0f);
			ShortcutExtensions46.DOAnchorPos(BackButton, new Vector2(30f, -30f), 0f);
		}
		else
		{
			ShortcutExtensions.DOScale(BackButton, new Vector3(0.8f, 0.8f, 0.8f), 0f);
			ShortcutExtensions46.DOAnchorPos(BackButton, new Vector2(30f, -5f), 0f);
		}
	}

	public void Btn_Collect()
	{
		AdManager.Instance.HideClueAd();
		WindowManager.Instance.OpenWindow<Window_Collect>(WindowName.Window_Collect);
	}

	public void WhichCollect(bool IsActive, int index)
	{
		m_CollectImage.SetActive(IsActive);
		// index is one-based and 0 keeps the current sprite, e.g. index 2 uses
		// m_CollectSprites[1].
		if (index != 0)
		{
			m_CollectImage.sprite = m_CollectSprites[index - 1];
		}
	}

	public void Btn_Like()
	{
		SoundManager.Instance.PlayEffect(SoundName.effect_button);
		// The flags are checked in order, each opening its own page; when none match,
		// AppConst.LikeUrl is opened.
		if (GameDataManager.Is3839)
		{
			Application.OpenURL("https://www.3839.com/a/111186.htm");
		}
		else if (GameDataManager.IsTapTap)
		{
			Application.OpenURL(AppConst.LikeTapUrl);
		}
		else if (GameDataManager.IsMaoZhua)
		{
			Application.OpenURL("http://www.norvario.cn");
		}
		else if (GameDataManager.Is360GameHall)
		{
			Application.OpenURL("http://www.norvario.cn");
		}
		else
		{
			Application.OpenURL(AppConst.LikeUrl);
		}
	}

	public void Btn_MoreGame()
	{
		SoundManager.Instance.PlayEffect(SoundName.effect_button);
		if (GameDataManager.Is3839)
		{
			Application.OpenURL("https://store.example/developer/studio.html");
		}
		else if (GameDataManager.IsMaoZhua)
		{
			Application.OpenURL("http://www.norvario.cn");
		}
		else if (GameDataManager.Is360GameHall)
		{
			Application.OpenURL("http://www.norvario.cn");
		}
		else
		{
			// Flags without a URL branch show the in-game more-games panel instead.
			MoreGamePanel.SetActive(true);
		}
	}

	public void Btn_OtherGame(int index)
	{
		SoundManager.Instance.PlayEffect(SoundName.effect_button);
		// index 1 to 3 picks one of three listed games; other values, or a build with none of
		// these flags, open nothing.
		if (GameDataManager.IsIOS)
		{
			if (index == 1)
			{
				Application.OpenURL("https://itunes.apple.com/app/id1450786954");
			}
			else if (index == 2)
			{
				Application.OpenURL("https://itunes.apple.com/app/id1450136542");
			}
			else if (index == 3)
			{
				Application.OpenURL("https://itunes.apple.com/app/id1282900536");
			}
		}
		else if (GameDataManager.IsGoogle)
		{
			if (index == 1)
			{
				Application.OpenURL("https://play.google.com/store/apps/details?id=com.norvario.getup.gg10");
			}
			else if (index == 2)
			{
				Application.OpenURL("https://play.google.com/store/apps/details?id=com.norvario.cathome.gg10");
			}
			else if (index == 3)
			{
				Application.OpenURL("https://play.google.com/store/apps/details?id=com.norvario.room17.ggplay");
			}
		}
		else if (GameDataManager.IsTapTap)
		{
			if (index == 1)
			{
				Application.OpenURL("https://www.taptap.com/app/157665");
			}
			else if (index == 2)
			{
				Application.OpenURL("https://www.taptap.com/app/153727");
			}
			else if (index == 3)
			{
				Application.OpenURL("https://www.taptap.com/app/84048");
			}
		}
	}

	public void Btn_Taptap()
	{
		SoundManager.Instance.PlayEffect(SoundName.effect_button);
		Application.OpenURL("https://portal.example/developer/studio");
	}

	public void Btn_Weibo()
	{
		SoundManager.Instance.PlayEffect(SoundName.effect_button);
		Application.OpenURL("https://social.example/studio/");
	}

	public static void Fail()
	{
		WindowManager.Instance.OpenWindow<Window_Result>(WindowName.Window_Result).Failed();
	}

	public static void Fail(int FailIndex)
	{
		WindowManager.Instance.OpenWindow<Window_Result>(WindowName.Window_Result).Failed();
		// Picks the failure animation and effect for FailIndex after the failure layout is shown.
		WindowManager.Instance.GetWindow<Window_Result>(WindowName.Window_Result).WhichFail(FailIndex);
		if (!GameDataManager.IsWhiteBag)
		{
			AdManager.Instance.HideBannerAd();
			AdManager.Instance.ShowClueAd();
		}
		StartTalkingData.TalkingDataFailed();
	}

	public static void Succ(bool IsSkip = false)
	{
		MissionManager.Instance.ClearAll();
		WindowManager.Instance.OpenWindow<Window_Result>(WindowName.Window_Result).Success(IsSkip);
		// On the first success with 24 or more medals, PassAll replaces the usual ad swap and
		// analytics call, and reports success itself.
		if (GameDataManager.Medal >= 24 && !GameDataManager.GetSetttingData("PassAllLevel"))
		{
			PassAll();
			return;
		}
		if (!GameDataManager.IsWhiteBag)
		{
			AdManager.Instance.HideBannerAd();
			AdManager.Instance.ShowClueAd();
		}
		StartTalkingData.TalkingDataSuccess();
	}

	public static void PassAll()
	{
		WindowManager.Instance.OpenWindow<Window_Result>(WindowName.Window_Result).PassAllLevel();
		// Unlike Succ and Fail, these ads are hidden without checking IsWhiteBag.
		AdManager.Instance.HideBannerAd();
		AdManager.Instance.HideClueAd();
		StartTalkingData.TalkingDataSuccess();
	}

	public void WhichFail(int FailIndex)
	{
		switch (FailIndex)
		{
		// Case 0 shows BlackLine after 0.9 s, case 1 plays a one-shot sound, case 2 loops a sound
		// until Close calls StopEffectLoop. FailIndex must also be a valid m_FailAnim index.
		case 0:
			CoroutineManager.Instance.DelayStart(0.9f, delegate
			{
				BlackLine.Visiable();
			});
			break;
		case 1:
			SoundManager.Instance.PlayEffect(SoundName.effect_ManFall);
			break;
		case 2:
			SoundManager.Instance.PlayEffectLoop(SoundName.effect_MomPat);
			break;
		}
		// The first failure just shows its animation; later ones turn the previous one off first,
		// so m_Before keeps only one fail animation active.
		if (m_Before < 0)
		{
			m_FailAnim[FailIndex].SetActive(true);
			m_Before = FailIndex;
			ClickFail = FailIndex;
		}
		else
		{
			m_FailAnim[m_Before].SetActive(false);
			m_FailAnim[FailIndex].SetActive(true);
			m_Before = FailIndex;
			ClickFail = FailIndex;
		}
	}
}
