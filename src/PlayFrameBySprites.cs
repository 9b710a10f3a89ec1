/*
 * Plays m_SpriteList as a frame animation on the Image beside it, one frame every m_FrameTime
 * seconds of scaled time. Forward repeats 0,1,2; PingPong goes 0,1,2,1,0. After m_Loop rounds
 * (-1: until Stop) m_EndType says what happens: stay on the last frame, hide, destroy, or invoke
 * m_EndEvent. Play restarts from the first frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayFrameBySprites : MonoBehaviour
{
    public Sprite[] m_SpriteList;
    public float m_FrameTime = 0.1f;
    public int m_Loop = 1;
    public PlayFrameType m_PlayType;
    public PlayFrameEndType m_EndType;
    public EventTrigger m_EndEvent;

    private bool m_IsPlay;
    private int m_Index;
    private float m_Time;

    public void Play()
    {
        m_IsPlay = true;
        m_Index = 0;
        m_Time = 0;
        GetComponent<Image>().sprite = m_SpriteList[0];
    }

    public void Stop()
    {
        m_IsPlay = false;
    }

    void Update()
    {
        if (!m_IsPlay)
            return;
        m_Time += Time.deltaTime;
        if (m_Time < m_FrameTime)
            return;
        m_Time -= m_FrameTime;
        m_Index++;
        int count = m_SpriteList.Length;
        int round = m_PlayType == PlayFrameType.PingPong ? count * 2 - 1 : count;
        if (m_Loop > 0 && m_Index >= round * m_Loop)
        {
            End();
            return;
        }
        int frame = m_Index % round;
        GetComponent<Image>().sprite = m_SpriteList[frame < count ? frame : round - 1 - frame];
    }

    private void End()
    {
        m_IsPlay = false;
        switch (m_EndType)
        {
            case PlayFrameEndType.Disable:
                gameObject.SetActive(false);
                break;
            case PlayFrameEndType.Destroy:
                Destroy(gameObject);
                break;
            case PlayFrameEndType.Event:
                m_EndEvent.Invoke();
                break;
        }
    }
}
