/*
 * Turns the fan on as an item action and ties the fan sound to the shared left and right buttons.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class FengShan : BaseProp
{
    /// <summary>
    /// Listeners are added here and removed in OnDestroy with the same method references, so the
    /// two lists must stay in step.
    /// </summary>
    protected override void Start()
    {
        base.Start();
        UIGameManager.Instance.rightBtn.GetComponent<Button>().onClick.AddListener(OnRight);
        UIGameManager.Instance.leftBtn.GetComponent<Button>().onClick.AddListener(Onleft);
    }
    void OnDestroy()
    {
        UIGameManager.Instance.rightBtn.GetComponent<Button>().onClick.RemoveListener(OnRight);
        UIGameManager.Instance.leftBtn.GetComponent<Button>().onClick.RemoveListener(Onleft);
    }
    /// <summary>
    /// After Delety(2), Boss becomes BossBiTi, the state that Boss.ShowGanMao turns into a win.
    /// </summary>
    public void Action()
    {
        if (!UIGameManager.Instance.isGameStart) { return; }

        GetComponent<Image>().enabled = false;
        OpenObj("FengShanOn");

        StartCoroutine(Delety(2, () =>
        {
            CloseObj("Boss");
            OpenObj("BossBiTi");
        }));
    }

    /// <summary>
    /// The fan sound starts only once FengShanOn is active. Onleft pauses bgm2 only while it is
    /// playing.
    /// </summary>
    public void OnRight()
    {
        if (GetObj("FengShanOn").activeSelf && SoundManager.Instance != null)
        {
            SoundManager.Instance.PlayBgm2(SoundType.Feng, true);
        }
    }
    public void Onleft()
    {
        if (SoundManager.Instance != null && SoundManager.Instance.bgm2.isPlaying)
        {
            SoundManager.Instance.bgm2.Pause();
        }
    }
}
