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
		Window_AlreadyBuyTip window = WindowManager.Instance.GetWindow<Window_AlreadyBuyTip>(WindowName.Window_AlreadyBuyTip);
		if ((bool)window && window.gameObject.activeInHierarchy)
		{
			window.Close();
		}
		Window_Bag window2 = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);
		if ((bool)window2 && window2.gameObject.activeInHierarchy)
		{
			window2.Btn_CloseSetting();
		}
		Window_Store window3 = WindowManager.Instance.GetWindow<Window_Store>(WindowName.Window_Store);
		if ((bool)window3 && window3.gameObject.activeInHierarchy)
		{
			Debug.Log("暂停界面商店检测-----" + window3.gameObject.activeInHierarchy);
		}
		else
		{
			GameDataManager.GamePause(1, true);
		}
	}
}
