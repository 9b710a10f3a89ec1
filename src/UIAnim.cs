/*
 * Drives one animated UI figure. CatRun plays its frame animation while tweening it to a point at
 * constant speed, then stops the frames and calls the callback on arrival. RunStop kills that
 * tween and the frames together. The sprite methods load art from the textures asset bundle and
 * resize the image to the sprite's native size.
 */
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;
/// <summary>
/// UI动画类
/// </summary>
public class UIAnim : MonoBehaviour
{
    public PlayFrameBySprites m_PlayFrame;
    public RectTransform m_RectTransform;
    public Image m_Image;

    /// <summary>
    /// 猫个体跑动
    /// </summary>
    /// <param name="pos">猫要到的位置</param>
    /// <param name="duration">猫到某个位置所用的时间</param>
    /// <param name="endCall">猫到达位置后的回调</param>
    public void CatRun(Vector2 pos, float duration, Action endCall)
    {
        m_PlayFrame.Play();
        m_RectTransform.DOAnchorPos(pos, duration).SetEase(Ease.Linear)
            .OnComplete(() =>
            {
                m_PlayFrame.Stop();
                // endCall may be null.
                if (endCall != null)
                {
                    endCall();
                }
            });
    }
    /// <summary>
    /// 修改位置
    /// </summary>
    /// <param name="pos">修改位置</param>
    public void SetPos(Vector2 pos)
    {
        m_RectTransform.anchoredPosition = pos;
    }
    /// <summary>
    /// 更换Sprite
    /// </summary>
    /// <param name="AB_SpriteName">更换Sprite</param>
    public void ChangeSprite(string AB_SpriteName)
    {
        // Objects without an image skip sprite changes.
        if (m_Image != null)
        {
            m_Image.sprite = AssetBundleManager.Instance.LoadAsset<Sprite>(AssetBundleNames.textures, AB_SpriteName);
            // SetNativeSize makes the RectTransform match the new sprite's pixel size.
            m_Image.SetNativeSize();
        }
    }
    /// <summary>
    /// 切换身体站立的图片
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
    /// 激活对应控制的游戏对象
    /// </summary>
    public void SetActive(bool flag)
    {
        gameObject.SetActive(flag);
    }
    /// <summary>
    /// 停止动画
    /// </summary>
    public void RunStop()
    {
        // The tween is killed without being completed, so CatRun's callback does not fire.
        m_RectTransform.DOKill();
        m_PlayFrame.Stop();
    }
}
