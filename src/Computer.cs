/*
 * On a click during play, locks input by clearing isGameStart and swaps Player for PlayerRun2.
 * PlayerRun2 moves toward PlayerRun2End, and PlayerSit is shown for 0.5 seconds. Then TouYing and
 * Player appear and input is restored.
 */
using UnityEngine;
using DG.Tweening;

public class Computer : BaseProp {
    public void Action() {
        if (!Singleton<UIGameManager>.Instance.isGameStart)
        {
            return;
        }
        Singleton<UIGameManager>.Instance.isGameStart = false;
        CloseObj("Player");
        OpenObj("PlayerRun2");
        GetObj("PlayerRun2").transform.DOLocalMove(GetObj("PlayerRun2End").transform.localPosition, 0.5f).OnComplete(() =>
        {
            CloseObj("PlayerRun2");
            OpenObj("PlayerSit");
            StartCoroutine(Delety(0.5f,() => {
                OpenObj("TouYing");
                CloseObj("PlayerSit");
                OpenObj("Player");                
                Singleton<UIGameManager>.Instance.isGameStart = true;
            }));
        });
        // This size tween starts in the same call as the move tween and has the same 0.5 second
        // length, so both finish together.
        GetObj("PlayerRun2").GetComponent<RectTransform>().DOSizeDelta(GetObj("PlayerRun2End").GetComponent<RectTransform>().sizeDelta, 0.5f);
    }
}
