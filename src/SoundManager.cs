/*
 * Plays the game's sounds from the sounds bundle on three AudioSources: the background music, the
 * one-shot effects and one looping effect. Nothing new starts while sound is off
 * (GameDataManager.IsOpenSound). StopSound pauses the music and the loop; StartSound resumes them.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    public static SoundManager Instance { get; private set; }

    private AudioSource m_BGM;
    private AudioSource m_Effect;
    private AudioSource m_EffectLoop;
    private SoundName m_BGMName = SoundName.Bgm_Normal;

    void Awake()
    {
        Instance = this;
        m_BGM = gameObject.AddComponent<AudioSource>();
        m_BGM.loop = true;
        m_Effect = gameObject.AddComponent<AudioSource>();
        m_EffectLoop = gameObject.AddComponent<AudioSource>();
        m_EffectLoop.loop = true;
    }

    private AudioClip GetClip(string name)
    {
        return AssetBundleManager.Instance.LoadAsset<AudioClip>(AssetBundleNames.sounds, name);
    }

    public void PlayBGM(SoundName name)
    {
        m_BGMName = name;
        PlayBGM();
    }

    public void PlayBGM()
    {
        if (!GameDataManager.IsOpenSound)
            return;
        m_BGM.clip = GetClip(m_BGMName.ToString());
        m_BGM.Play();
    }

    public void PauseBGM()
    {
        m_BGM.Pause();
    }

    public void PlayEffect(SoundName name)
    {
        PlayEffect(name.ToString());
    }

    public void PlayEffect(string name)
    {
        if (!GameDataManager.IsOpenSound)
            return;
        m_Effect.PlayOneShot(GetClip(name));
    }

    public void PlayEffectLoop(SoundName name)
    {
        if (!GameDataManager.IsOpenSound)
            return;
        m_EffectLoop.clip = GetClip(name.ToString());
        m_EffectLoop.Play();
    }

    public void StopEffectLoop()
    {
        m_EffectLoop.Stop();
    }

    public void StopSound()
    {
        m_BGM.Pause();
        m_EffectLoop.Pause();
    }

    public void StartSound()
    {
        m_BGM.UnPause();
        m_EffectLoop.UnPause();
    }
}
