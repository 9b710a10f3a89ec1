/*
 * Plays a frame animation by toggling the GameObjects in play after PlayAnim is called. PlayOnce
 * steps one frame every fingerTimer seconds until the last frame, then stops and fires UseEvents.
 * ShortLoop swaps play[0] and play[1] every ShortTimer seconds until StopAnim. Awake copies both
 * inspector timings so each countdown can be restored after it expires.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;
using System.Xml.Serialization;


public class ExchangeImage : MonoBehaviour {
    public GameObject[] play;//读取循环图片
    public GameAnimType gameAnimType;//动画类型
    /// <summary>
    /// PlayAnim does not reset this. After a PlayOnce run ends, the index is left at the last frame
    /// and the timer below zero, so calling PlayAnim again fires UseEvents on the next frame.
    /// </summary>
    private int ChangeNumber;//图片循环下标
    private bool isPlay = false;//开始控制器
    public UnityEvent UseEvents;//播放完毕事件
    [Header("单次间隔时间")]
    public float fingerTimer = 2;
    [Header("短循环时间")]
    public float ShortTimer = 0.3f;
    private float m_FingerTime, m_ShortTime;//配置的间隔时间
    void Awake () {
        m_FingerTime = fingerTimer;
        m_ShortTime = ShortTimer;
    }
    // Update is called once per frame
    void Update () {
        switch (gameAnimType)//控制动画类型
        {
            case GameAnimType.PlayOnce:
                if (isPlay)//是否开启动画
                {
                    if (fingerTimer > 0)//控制计时
                    {
                        fingerTimer -= Time.deltaTime;
                    }
                    if (fingerTimer < 0)//执行事件
                    {
                        // With three frames, the index goes 0 to 1 to 2 at about 2-second
                        // intervals, and the next expiry at index 2 ends the run, so the last
                        // frame stays visible for one more interval. Only the next frame is ever
                        // activated, so the starting frame's visibility comes from scene setup.
                        if (ChangeNumber < play.Length-1)//判断下标是否等于或者小于图片长度
                        {
                            play[ChangeNumber].SetActive(false);//取消上一张图片激活状态
                            ChangeNumber++;//下一张图片
                            play[ChangeNumber].SetActive(true);//激活当前图片
                            fingerTimer = m_FingerTime;//计时重启
                        }
                        else
                        {
                            isPlay = false;//播放一次后停止
                            UseEvents.Invoke();//播放完毕执行内容
                        }
                        
                    }
                }
                break;
            case GameAnimType.ShortLoop:
                if (isPlay)//是否开启动画
                {
                    if (ShortTimer > 0)//控制计时
                    {
                        ShortTimer -= Time.deltaTime;
                    }
                    if (ShortTimer < 0)//执行事件
                    {
                        if (ChangeNumber==0)
                        {
                            play[0].SetActive(true);//激活第一张图片
                            play[1].SetActive(false);//取消另外一张图片
                            ChangeNumber = 1;//防止执行多次
                        }
                        else if (ChangeNumber==1)
                        {
                            play[0].SetActive(false);//取消另外一张图片
                            play[1].SetActive(true);//激活第一张图片
                            ChangeNumber = 0;//防止执行多次
                        }
                        ShortTimer = m_ShortTime;//计时重启
                    }
                }
                break;
        }
    }
    //开启动画
    public void PlayAnim()
    {
        isPlay = true;
    }
    //关闭动画
    public void StopAnim()
    {
        isPlay = false;
    }
}
