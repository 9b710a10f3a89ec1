/*
 * Settings panel with a sound toggle whose knob slides by a reusable tween, and a language button
 * that cycles the language and refreshes its own labels.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Window_Setting : WindowBase
{
	public Text m_LanguageText;

	public Image m_Sound;

	public Text m_SoundText;

	public Text m_SoundSliderText;

	public Image m_SoundTrigger;

	public RectTransform m_SoundBtnTrans;

	/// <summary>
	/// Created once in Init, paused and not auto-killed, so it can be replayed forward for off and
	/// backward for on.
	/// </summary>
	private Tweener m_SoundTweener;

	public override void Init(WindowName Name)
	{
		base.Init(Name);
		m_LanguageText.text = LanguageManager.Instance.GetText("100");
		m_SoundText.SetText(TextID.Sound);
		m_SoundTweener = ShortcutExtensions46.DOAnchorPosX(m_SoundBtnTrans, 41f, 0.25f).OnRewind(delegate
		{
			m_SoundTrigger.raycastTarget = true;
		}).OnComplete(delegate
		{
			m_SoundTrigger.raycastTarget = true;
		})
			.SetAutoKill(false)
			.Pause();
		if (GameDataManager.IsOpenSound)
		{
			m_SoundSliderText.text = "ON";
		}
		else
		{
			m_SoundSliderText.text = "OFF";
			// Complete jumps the knob to the off position without animating.
			m_SoundTweener.Complete();
		}
	}

	public void Btn_SoundClick()
	{
		// Clicks stay blocked until the tween completes or rewinds, whose callbacks re-enable the
		// trigger, so a second tap cannot interrupt it.
		m_SoundTrigger.raycastTarget = false;
		if (GameDataManager.IsOpenSound)
		{
			GameDataManager.IsOpenSound = false;
			m_SoundTweener.PlayForward();
			SoundManager.Instance.PauseBGM();
			m_SoundSliderText.text = "OFF";
		}
		else
		{
			GameDataManager.IsOpenSound = true;
			m_SoundTweener.PlayBackwards();
			SoundManager.Instance.PlayBGM();
			m_SoundSliderText.text = "ON";
		}
		SoundManager.Instance.PlayEffect(SoundName.effect_button);
	}

	public void Btn_LanguageClick()
	{
		// Cycles 1 to 2 to 6 and back to 1; any other value is left as is, but the texts still
		// reload.
		switch (GameDataManager.Language)
		{
		case 1:
			GameDataManager.Language = 2;
			break;
		case 2:
			GameDataManager.Language = 6;
			break;
		case 6:
			GameDataManager.Language = 1;
			break;
		}
		LanguageManager.Instance.GetLanguageInfo();
		m_LanguageText.text = LanguageManager.Instance.GetText("100");
		m_SoundText.SetText(TextID.Sound);
	}
}
