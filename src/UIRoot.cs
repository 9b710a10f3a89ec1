/*
 * The root of the UI, on the Canvas. Missions go under m_MissionRoot and windows in m_Layers by
 * depth; m_LoadingBg, above them, blocks input while its raycastTarget is on. ShowTop shows a text
 * for a moment at the top of the screen, fading in unscaled time, without blocking input.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class UIRoot : MonoBehaviour
{
    public static UIRoot Instance { get; private set; }

    public Image m_LoadingBg;
    public RectTransform m_MissionRoot;
    public RectTransform[] m_Layers;
    public Text m_TopText;

    public Vector2 m_FullScreenSize { get; private set; }

    private Sequence m_TopTween;

    void Awake()
    {
        Instance = this;
        m_FullScreenSize = ((RectTransform)transform).rect.size;
    }

    public void ShowTop(string textId)
    {
        m_TopTween.Kill();
        m_TopText.text = LanguageManager.Instance.GetText(textId);
        Color color = m_TopText.color;
        color.a = 1;
        m_TopText.color = color;
        m_TopTween = DOTween.Sequence().Insert(1.5f, m_TopText.DOFade(0, 0.5f)).SetUpdate(true);
    }

    public void CloseLoading(bool flag)
    {
        m_LoadingBg.raycastTarget = false;
    }

    public void RefreshGold()
    {
        Window_Bag bag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);
        if (bag != null)
            bag.RefreshGoldCount();
        Window_Store store = WindowManager.Instance.GetWindow<Window_Store>(WindowName.Window_Store);
        if (store != null)
            store.RefreshGoldCount();
    }
}
