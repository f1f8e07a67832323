/*
 * Clicking the tower during play locks input and switches XinHaoTaOff to XinHaoTaOn with XinHao.
 * After two seconds it calls ChangeBgPosition(1), and 0.3 seconds later FeiChuan flies in over two
 * seconds. If TouYing is active, the ship goes to FeiChuanEnd1, the Boss Animator starts and
 * GameCompelete follows. Otherwise it goes to FeiChuanEnd2, the Player Animator starts and
 * GameOver follows.
 */
using UnityEngine;
using DG.Tweening;

public class XinHaoTa : BaseProp {
    public void Action() {
        if (!Singleton<UIGameManager>.Instance.isGameStart) {
            return;
        }
        Singleton<UIGameManager>.Instance.isGameStart = false;
        CloseObj("XinHaoTaOff");
        OpenObj("XinHaoTaOn");
        OpenObj("XinHao");
        StartCoroutine(Delety(2f, () => {
            Singleton<UIGameManager>.Instance.ChangeBgPosition(1);
            StartCoroutine(Delety(0.3f, () => {
                // TouYing is opened at the end of Computer's click sequence, so using the computer
                // first decides this branch.
                if (GetObj("TouYing").activeSelf)
                {
                    OpenObj("FeiChuan");
                    GetObj("FeiChuan").transform.DOLocalMove(GetObj("FeiChuanEnd1").transform.localPosition, 2).OnComplete(() => {
                        OpenObj("Light");
                        GetObj("Boss").GetComponent<Animator>().enabled = true;
                        // The null check lets the sequence run without a SoundManager in the
                        // scene.
                        if (Singleton<SoundManager>.Instance != null)

                        {
                            Singleton<SoundManager>.Instance.PlayBgm2(SoundType.FeiChuan, false);
                        }
                        // Fires one second after arrival, about 5.3 seconds after the click (2 +
                        // 0.3 + 2 + 1).
                        StartCoroutine(Delety(1f, () => {
                            GameCompelete("老板被带走");
                        }));
                    });
                }
                else
                {
                    OpenObj("FeiChuan");
                    GetObj("FeiChuan").transform.DOLocalMove(GetObj("FeiChuanEnd2").transform.localPosition, 2).OnComplete(() => {
                        OpenObj("Light");
                        GetObj("Player").GetComponent<Animator>().enabled = true;
                        if (Singleton<SoundManager>.Instance != null)

                        {
                            Singleton<SoundManager>.Instance.PlayBgm2(SoundType.FeiChuan, false);
                        }
                        // Same timing as the other branch, but it ends the level with GameOver.
                        StartCoroutine(Delety(1f, () => {
                            GameOver("你被带走");
                        }));
                    });
                }
               
            }));
        }));
    }
}
