/*
 * Holds the game in GamePause(0, true) while the pause menu is open and undoes it on close,
 * swapping the banner ad for the clue ad unless IsWhiteBag is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class Window_Pause : WindowBase
{
	public Text title;

	public override void Init(WindowName Name)
	{
		base.Init(Name);
	}

	public override void Open()
	{
		base.Open();
		GameDataManager.GamePause(0, true);
		if (!GameDataManager.IsWhiteBag)
		{
			AdManager.Instance.HideBannerAd();
			AdManager.Instance.ShowClueAd();
		}
		title.text = LanguageManager.Instance.GetText("141");
	}

	public override void Close()
	{
		base.Close();
		if (!GameDataManager.IsWhiteBag)
		{
			AdManager.Instance.HideClueAd();
			AdManager.Instance.ShowBannerAd();
		}
		// Closing also closes the tip and bag windows if they are showing.
		Window_AlreadyBuyTip tipWindow = WindowManager.Instance.GetWindow<Window_AlreadyBuyTip>(WindowName.Window_AlreadyBuyTip);
		if (tipWindow && tipWindow.gameObject.activeInHierarchy)
		{
			tipWindow.Close();
		}
		Window_Bag bagWindow = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);
		if (bagWindow && bagWindow.gameObject.activeInHierarchy)
		{
			bagWindow.Btn_CloseSetting();
		}
		Window_Store storeWindow = WindowManager.Instance.GetWindow<Window_Store>(WindowName.Window_Store);
		// GamePause(1, true) is skipped while the store window is active, leaving the state set in
		// Open.
		if (storeWindow && storeWindow.gameObject.activeInHierarchy)
		{
			Debug.Log("暂停界面商店检测-----" + storeWindow.gameObject.activeInHierarchy);
		}
		else
		{
			GameDataManager.GamePause(1, true);
		}
	}
}
