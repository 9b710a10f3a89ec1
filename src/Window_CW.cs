/*
 * Shows a reusable confirm dialog in either a single-OK layout or a yes/no layout, and stores what
 * the yes and cancel buttons should do. Each Show method fills the title and body text, then calls
 * OpenCWOk or OpenCWYesNo, which switch the button groups and clear both stored callbacks, and
 * only then assigns fresh callbacks, so a callback set before the layout call would be erased. The
 * button handlers close the dialog before running the stored callback, which lets a callback
 * reopen it with new content, as the insufficient-gold path in ShowSkip does.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class Window_CW : WindowBase
{
	public Text m_CWTitleText;

	public Text m_CWContent;

	public Text m_CWOKText;

	public Text m_CWYesText;

	public Text m_CWNoText;

	public GameObject m_CWYNGo;

	public GameObject m_CWOkGo;

	public RectTransform m_TweenTrans;

	/// <summary>
	/// Run by Btn_CWYes after the dialog has closed; when null the yes button only plays its sound
	/// and closes.
	/// </summary>
	private Action m_YesCallback;

	private Action m_CancelCallback;

	private int m_ID = 1;

	private IAPItem iapItem;

	public void Btn_CWYes()
	{
		SoundManager.Instance.PlayEffect(SoundName.effect_button);
		// Closing first matters because ShowSkip's yes callback can refill and reopen this dialog;
		// closing after the callback would hide that second prompt.
		Close();
		if (m_YesCallback != null)
		{
			m_YesCallback.Invoke();
		}
	}

	public void Btn_CWCancel()
	{
		SoundManager.Instance.PlayEffect(SoundName.effect_button);
		Close();
		if (m_CancelCallback != null)
		{
			m_CancelCallback.Invoke();
		}
	}

	private void OpenCWOk()
	{
		m_CWOKText.SetText(TextID.Yes);
		m_CWOkGo.SetActive(true);
		m_CWYNGo.SetActive(false);
		// Clears both callbacks so an earlier prompt's action cannot fire from this one; callers
		// assign their own afterward.
		m_YesCallback = (m_CancelCallback = null);
	}

	private void OpenCWYesNo()
	{
		m_CWYesText.SetText(TextID.Yes);
		m_CWNoText.SetText(TextID.Cancel);
		m_CWOkGo.SetActive(false);
		m_CWYNGo.SetActive(true);
		m_YesCallback = (m_CancelCallback = null);
	}

	public void ShowReturnBuySuccess()
	{
		m_CWTitleText.text = null;
		m_CWContent.SetText(TextID.RestoreSuccess);
		UIRoot.Instance.CloseLoading(false);
		OpenCWOk();
	}

	public void ShowReturnBuyFailed()
	{
		m_CWTitleText.text = null;
		m_CWContent.SetText(TextID.RestoreFailed);
		UIRoot.Instance.CloseLoading(false);
		OpenCWOk();
	}

	public void ShowSkip(int Num, Action YesCallBack, Action CancelCallBack = null)
	{
		m_CWTitleText.text = string.Empty;
		// The body is text entry 208 with the [consume] token replaced by the cost, e.g. Num 3
		// puts "3" in its place.
		m_CWContent.text = LanguageManager.Instance.GetText("208").Replace("[consume]", Num.ToString());
		OpenCWYesNo();
		m_YesCallback = delegate
		{
			// Gold is checked when yes is pressed, not when the prompt opens. If it is short, the
			// dialog is reused: OpenCWYesNo clears the cancel callback, yes now opens the store,
			// and Open shows the dialog again because Btn_CWYes already closed it.
			if (GameDataManager.Gold >= Num)
			{
				YesCallBack();
			}
			else
			{
				m_CWContent.SetText(TextID.GoldNotEnough);
				OpenCWYesNo();
				m_YesCallback = delegate
				{
					WindowManager.Instance.OpenWindow<Window_Store>(WindowName.Window_Store);
				};
				Open();
				Debug.Log("金币不足");
			}
		};
		if (CancelCallBack != null)
		{
			// OpenCWYesNo already set the cancel callback to null, so this leaves exactly
			// CancelCallBack stored.
			m_CancelCallback += CancelCallBack;
		}
	}

	public void ShowADConfirm()
	{
		m_CWTitleText.text = string.Empty;
		m_CWContent.text = LanguageManager.Instance.GetText("106").Replace("[num]", AppConst.AdReward.ToString());
		OpenCWYesNo();
		m_YesCallback = delegate
		{
			// The ad result arrives in a callback; only a successful view adds one gold, counts
			// the ad and refreshes the gold count in the bag and store windows obtained through
			// OpenWindow.
			AdManager.Instance.ShowRewardAd(delegate(bool isSucc)
			{
				if (isSucc)
				{
					GameDataManager.Gold++;
					GameDataManager.AdCount++;
					WindowManager.Instance.OpenWindow<Window_Bag>(WindowName.Window_Bag).RefreshGoldCount();
					WindowManager.Instance.OpenWindow<Window_Store>(WindowName.Window_Store).RefreshGoldCount();
					Debug.Log("GameDataManager.AdCount" + GameDataManager.AdCount);
					Debug.Log("视频观看成功");
				}
			});
		};
	}

	public void ShowADMaxConfirm()
	{
		m_CWTitleText.text = string.Empty;
		m_CWContent.SetText(TextID.NoVideo);
		OpenCWYesNo();
		OpenCWOk();
	}

	public void WatchADSkip(Action YesSkip)
	{
		m_CWTitleText.text = string.Empty;
		m_CWContent.text = LanguageManager.Instance.GetText("162");
		OpenCWYesNo();
		m_YesCallback = delegate
		{
			AdManager.Instance.ShowRewardAd(delegate(bool isSucc)
			{
				if (isSucc)
				{
					YesSkip();
					Debug.Log("跳过成功");
				}
			});
		};
	}

	public void ShowAdNotReady()
	{
		m_CWTitleText.text = string.Empty;
		m_CWContent.SetText(TextID.VideoNotReady);
		OpenCWOk();
	}

	public void BackToHome()
	{
		m_CWTitleText.text = string.Empty;
		m_CWContent.SetText(TextID.Homepage);
		OpenCWYesNo();
		m_YesCallback = delegate
		{
			// Both buttons call GamePause(1, true); yes also returns to the start screen first.
			GameManager.Instance.BackToStart();
			GameDataManager.GamePause(1, true);
		};
		m_CancelCallback = delegate
		{
			GameDataManager.GamePause(1, true);
		};
	}

	public void ShowBuyAllTips()
	{
		iapItem = IAPManager.Instance.GetIAPItemByID(m_ID);
		// The body is entry 164 with the price of product m_ID inserted for [num].
		m_CWContent.text = LanguageManager.Instance.GetText("164").Replace("[num]", IAPManager.Instance.GetProdectPrice(m_ID).ToString());
		OpenCWYesNo();
		m_YesCallback = delegate
		{
			BuyProduct();
		};
	}

	public void BuyProduct()
	{
		IAPManager.Instance.BuyProduct(m_ID, delegate(bool isSuss, IAPResult iapItem)
		{
			BuyResult(m_ID, isSuss, iapItem);
			// Reported after BuyResult on every purchase callback, whether or not it succeeded.
			TDGAVirtualCurrency.OnChargeRequest("订单全部提示", "全部提示", 12.0, "CNY", 99.0, "GoogleOrIOS");
		});
	}

	private void BuyResult(int ID, bool isSuss, IAPResult m_iapItem)
	{
		// On failure nothing changes and this dialog stays open.
		if (isSuss)
		{
			GameDataManager.SaveSetting("BuyAllTips", "1");
			Window_AlreadyBuyTip window = WindowManager.Instance.GetWindow<Window_AlreadyBuyTip>(WindowName.Window_AlreadyBuyTip);
			if (window && window.gameObject.activeInHierarchy)
			{
				window.Close();
			}
			Close();
			TDGAVirtualCurrency.OnChargeSuccess("订单全部提示");
		}
	}

	public void ShowBuyAllTipsSucc()
	{
		m_CWContent.text = LanguageManager.Instance.GetText("165");
		OpenCWOk();
		m_YesCallback = delegate
		{
			Close();
		};
	}

	public void SkipMission()
	{
		Window_Result window = WindowManager.Instance.GetWindow<Window_Result>(WindowName.Window_Result);
		// The clue ad is hidden while this prompt covers an active result window; cancel shows it
		// again under the same check.
		if (window && window.gameObject.activeInHierarchy)
		{
			AdManager.Instance.HideClueAd();
		}
		m_CWContent.text = LanguageManager.Instance.GetText("165");
		OpenCWYesNo();
		m_YesCallback = delegate
		{
			AdManager.Instance.ShowRewardAd(delegate(bool isSucc)
			{
				// Only a completed reward ad skips the level: the dialog and tip window close,
				// GamePause(1, true) runs, and Succ(true) runs the success flow without awarding a
				// medal.
				if (isSucc)
				{
					Close();
					WindowManager.Instance.CloseWindow(WindowName.Window_AlreadyBuyTip);
					GameDataManager.GamePause(1, true);
					Window_Result.Succ(true);
					Debug.Log("跳过关卡");
					StartTalkingData.TalkingDataWatchAd((int)MissionManager.Instance.m_MissionNow.m_MissionName + 1);
				}
			});
		};
		m_CancelCallback = delegate
		{
			if (window && window.gameObject.activeInHierarchy)
			{
				AdManager.Instance.ShowClueAd();
			}
		};
	}

	public void MissionLock()
	{
		m_CWContent.text = LanguageManager.Instance.GetText("224");
		OpenCWOk();
		m_YesCallback = delegate
		{
			Close();
		};
	}
}
