using UnityEngine;

public enum SoundType
{
    KeNan,
    XiXueGuiNu,
    ZiPai,
    TanHuang,
    Feng,
    BaoZha,
    FeiBiao,
    ChaoRen,
    FangPi,
    FeiChuan
}

/// <summary>
/// Plays the game's sounds: music on bgm, a second track on bgm2, effects on effect. clips holds a
/// clip for each SoundType, in the enum's order.
/// </summary>
public class SoundManager : Singleton<SoundManager>
{
    public AudioClip[] clips;
    public AudioSource bgm;
    public AudioSource bgm2;
    public AudioSource effect;

    public void PlayBgm(SoundType type)
    {
        bgm.clip = clips[(int)type];
        bgm.loop = true;
        bgm.Play();
    }

    public void PlayBgm2(SoundType type, bool loop)
    {
        bgm2.clip = clips[(int)type];
        bgm2.loop = loop;
        bgm2.Play();
    }

    public void PlayEffect(SoundType type)
    {
        effect.PlayOneShot(clips[(int)type]);
    }
}
