/*
 * Lets the player pick one of three difficulty variants in a mission group, shows which are
 * unlocked and finished, and starts the chosen mission. GameDifficulty must run after opening to
 * set GameIndex, which the three start buttons use to compute the mission index. Open and Close
 * hide and reshow the clue ad whenever the result window is active underneath.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Window_Difficulty : WindowBase
{
	/// <summary>
	/// Group number; mission indices GameIndex*3 through GameIndex*3+2 belong to it.
	/// </summary>
	private int GameIndex;

	public Text[] m_Text;

	public Image[] m_Button;

	public Image[] m_Pass;

	public Image[] m_Shadow;

	/// <summary>
	/// Pass badge animation scales: BeginScale at the start, BigScale at the peak, TargetScale as
	/// the final size.
	/// </summary>
	private Vector3 BeginScale = new Vector3(1f, 1f, 1f);

	private Vector3 BigScale = new Vector3(1.3f, 1.3f, 1f);

	private Vector3 TargetScale = new Vector3(0.5f, 0.5f, 1f);

	public override void Open()
	{
		base.Open();
		Window_Result window = WindowManager.Instance.GetWindow<Window_Result>(WindowName.Window_Result);
		if (window && window.gameObject.activeInHierarchy)
		{
			AdManager.Instance.HideClueAd();
		}
		m_Text[0].text = LanguageManager.Instance.GetText("217");
		m_Text[1].text = LanguageManager.Instance.GetText("218");
		m_Text[2].text = LanguageManager.Instance.GetText("219");
	}

	public override void Close()
	{
		base.Close();
		Window_Result window = WindowManager.Instance.GetWindow<Window_Result>(WindowName.Window_Result);
		if (window && window.gameObject.activeInHierarchy)
		{
			AdManager.Instance.ShowClueAd();
		}
	}

	public void GameDifficulty(int MissionIndex)
	{
		// Integer division maps any mission to its group, e.g. MissionIndex 7 gives GameIndex 2,
		// covering missions 6, 7 and 8.
		GameIndex = MissionIndex / 3;
		for (int i = 0; i < 3; i++)
		{
			if (GameDataManager.GetSetttingData("MissionUnLock" + (GameIndex * 3 + i)))
			{
				// Unlocked variants get a fully transparent shadow and accept clicks; locked ones
				// get shadow alpha 130 and ignore both raycasts and Button presses.
				m_Shadow[i].SetAlpha(0);
				m_Button[i].raycastTarget = true;
				m_Button[i].GetComponent<Button>().interactable = true;
			}
			else
			{
				m_Shadow[i].SetAlpha(130);
				m_Button[i].raycastTarget = false;
				m_Button[i].GetComponent<Button>().interactable = false;
			}
		}
		for (int j = 0; j < 3; j++)
		{
			// Unfinished missions hide the badge; finished ones play the pop animation the first
			// time, then simply show it on later openings.
			if (!GameDataManager.GetSetttingData("MissionFinish" + (GameIndex * 3 + j)))
			{
				m_Pass[j].InVisiable();
			}
			else if (GameDataManager.GetSetttingData("MissionFinish" + (j + GameIndex * 3)) && !GameDataManager.GetSetttingData("PlayPassAnim" + (j + GameIndex * 3)))
			{
				// The flag is saved before the tween starts, so reopening the window does not
				// replay the animation for this mission.
				GameDataManager.SaveSetting("PlayPassAnim" + (j + GameIndex * 3), "1");
				m_Pass[j].rectTransform.localScale = BeginScale;
				m_Pass[j].Visiable();
				// Grows to 1.3 over 0.4 s, then shrinks to 0.5 over 0.2 s.
				DOTween.Sequence().Append(m_Pass[j].rectTransform.DOScale(BigScale, 0.4f)).Append(m_Pass[j].rectTransform.DOScale(TargetScale, 0.2f));
			}
			else if (GameDataManager.GetSetttingData("MissionFinish" + (j + GameIndex * 3)) && GameDataManager.GetSetttingData("PlayPassAnim" + (j + GameIndex * 3)))
			{
				m_Pass[j].Visiable();
			}
		}
	}

	public void Btn_StartSimple()
	{
		SoundManager.Instance.PlayEffect(SoundName.effect_button);
		// The easy variant is index GameIndex*3; the middle and hard buttons add 1 and 2.
		GameManager.Instance.StartMission((MissionName)(GameIndex * 3));
		// This Close runs while the result window is still active, so it shows the clue ad, which
		// the result window's own Close then hides.
		Close();
		Window_Result window = WindowManager.Instance.GetWindow<Window_Result>(WindowName.Window_Result);
		if (window && window.gameObject.activeInHierarchy)
		{
			window.Close();
		}
		if (!GameDataManager.IsWhiteBag)
		{
			AdManager.Instance.ShowBannerAd();
		}
	}

	public void Btn_StartMiddle()
	{
		SoundManager.Instance.PlayEffect(SoundName.effect_button);
		GameManager.Instance.StartMission((MissionName)(GameIndex * 3 + 1));
		Close();
		Window_Result window = WindowManager.Instance.GetWindow<Window_Result>(WindowName.Window_Result);
		if (window && window.gameObject.activeInHierarchy)
		{
			window.Close();
		}
		if (!GameDataManager.IsWhiteBag)
		{
			AdManager.Instance.ShowBannerAd();
		}
	}

	public void Btn_StartDifficult()
	{
		SoundManager.Instance.PlayEffect(SoundName.effect_button);
		GameManager.Instance.StartMission((MissionName)(GameIndex * 3 + 2));
		Close();
		Window_Result window = WindowManager.Instance.GetWindow<Window_Result>(WindowName.Window_Result);
		if (window && window.gameObject.activeInHierarchy)
		{
			window.Close();
		}
		if (!GameDataManager.IsWhiteBag)
		{
			AdManager.Instance.ShowBannerAd();
		}
	}
}
