/*
 * Controls one UI sprite: moving it with DOTween while a frame animation plays, switching its
 * sprite from an asset bundle, and pausing or hiding it.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
///<summary>
///UGUI动画类
///</summary>
public class UIImageAnim : MonoBehaviour
{
    public PlayFrameBySprites m_PlayFrame;
    public RectTransform m_RectTransform;
    public Image m_Image;

    /// <summary>
    /// 猫跑步
    /// </summary>
    /// <param name="pos"></param>
    /// <param name="duration"></param>
    public void CatRun(Vector2 pos, float duration, Action endCall)
    {
        m_PlayFrame.Play();
        // The move is linear. When it finishes, the frames stop first and then the optional
        // callback runs.
        m_RectTransform.DOAnchorPos(pos, duration).SetEase(Ease.Linear).OnComplete(() =>
        {
            m_PlayFrame.Stop();
            if (endCall != null)
            {
                endCall();
            }
        });
    }

    /// <summary>
    /// 设置位置
    /// </summary>
    /// <param name="pos"></param>
    public void SetPos(Vector2 pos)
    {
        m_RectTransform.anchoredPosition = pos;
    }

    /// <summary>
    /// 改变精灵
    /// </summary>
    /// <param name="AB_SpriteName"></param>
    public void ChangeSprite(string AB_SpriteName)
    {
        if (m_Image != null)
        {
            // The sprite comes from the textures bundle, and SetNativeSize then resizes the rect
            // to it.
            m_Image.sprite = AssetBundleManager.Instance.LoadAsset<Sprite>(AssetBundleNames.textures, AB_SpriteName);
            m_Image.SetNativeSize();
        }
    }

    /// <summary>
    /// 停止动作
    /// </summary>
    public void SetStand()
    {
        if (m_Image != null)
        {
            m_Image.sprite = AssetBundleManager.Instance.LoadAsset<Sprite>(AssetBundleNames.textures, "CatM2_01_0023_猫");
            m_Image.SetNativeSize();
        }
    }

    /// <summary>
    /// 设置开关
    /// </summary>
    /// <param name="flag"></param>
    public void SetActive(bool flag)
    {
        gameObject.SetActive(flag);
    }
	
    public void RunStop()
    {
        // DOKill ends the tweens on the rect, so a running CatRun does not reach OnComplete and
        // its callback does not run.
        m_RectTransform.DOKill();
        m_PlayFrame.Stop();
    }
}
