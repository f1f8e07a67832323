/*
 * Runs this prop's scenes and chooses the outcome from which named objects are active and from the
 * item pack. PlayAction registers a callback under id 111 that opens iPadWater, and Action reads
 * that object to decide whether the boss or the player does the fishing. In the boss case, holding
 * items 112 and 113 together wins; otherwise an active Wang or ShouTao leads to a GameOver after
 * the boss walks back to startPos. Without iPadWater the player fishes and is shocked. Every
 * animated branch shows PiKaQiuDian for one Delety 0.5f step between two PiKaQiu frames.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// 渔网
/// </summary>
public class YuGang : BaseProp
{
    /// <summary>
    /// Return target for BossRun2 in the Wang and ShouTao endings, set at the start of Action.
    /// </summary>
    Vector3 startPos;

    public override void PlayAction()
    {
        base.PlayAction();
        ConstainIdOnce(111, delegate ()
        {
            OpenObj("iPadWater");
        });
    }

    public void Action()
    {
        if(!UIGameManager.Instance.isGameStart)
        {
            return;
        }
        // Captured before BossRun moves, so the return leg ends where the run began.
        startPos = GetObj("BossRun").transform.position;
        if (GetObj("iPadWater").activeSelf)
        {
            UIGameManager.Instance.isGameStart = false;
            // Order matters: holding both items 112 and 113 is tested first. It wins even when
            // Wang or ShouTao is active, and in that case Wang is left untouched.
            if (ItemPack.Instance.IsContainsItem(112) && ItemPack.Instance.IsContainsItem(113))
            {
                CloseObj("Boss");
                OpenObj("BossRun");
                GetObj("BossRun").transform.DOMove(GetObj("BossLao").transform.position, 1).SetEase(Ease.Linear).OnComplete(delegate ()
                {                   
                    CloseObj("BossRun");
                    OpenObj("BossLao");
                    StartCoroutine(Delety(0.5f, delegate ()
                    {
                        CloseObj("PiKaQiu");
                        OpenObj("PiKaQiuDian");
                        StartCoroutine(Delety(0.5f, delegate ()
                        {
                            CloseObj("PiKaQiuDian");
                            OpenObj("PiKaQiu");
                            CloseObj("BossLao");
                            OpenObj("Dian");
                            CloseObj("Player");
                            OpenObj("PlayerWin");
                            UIGameManager.Instance.isGameStart = true;
                            // Turning off raycastTarget means this prop takes no more pointer hits
                            // once the win is shown.
                            gameObject.GetComponent<Image>().raycastTarget = false;
                        }));
                    }));
                });
            }
            else if (GetObj("Wang").activeSelf)
            {
                // Wang is closed before the run, so it cannot be used again. The boss lands at
                // BossWangLao, iPadWater is removed, and the boss walks back to startPos before
                // the iPad reappears and GameOver is called.
                CloseObj("Wang");
                CloseObj("Boss");
                OpenObj("BossRun");
                GetObj("BossRun").transform.DOMove(GetObj("BossWangLao").transform.position, 1).SetEase(Ease.Linear).OnComplete(delegate ()
                {
                    CloseObj("BossRun");
                    OpenObj("BossWangLao");
                    StartCoroutine(Delety(0.5f, delegate ()
                    {
                        CloseObj("PiKaQiu");
                        OpenObj("PiKaQiuDian");
                        StartCoroutine(Delety(0.5f, delegate ()
                        {
                            CloseObj("PiKaQiuDian");
                            OpenObj("PiKaQiu");
                            CloseObj("iPadWater");
                            CloseObj("BossWangLao");
                            OpenObj("BossRun2");
                            GetObj("BossRun2").transform.DOMove(startPos, 1).OnComplete(delegate ()
                            {
                                CloseObj("BossRun2");
                                OpenObj("Boss");
                                OpenObj("iPad");
                                GameOver("渔网捞");
                            });
                        }));
                    }));
                });
            }
            else if (GetObj("ShouTao").activeSelf)
            {
                CloseObj("ShouTao");
                CloseObj("Boss");
                OpenObj("BossRun");
                // Same sequence as the Wang branch, but ShouTao is used up instead. The run
                // targets BossWangLao's position, and BossShouTaoLao is shown on arrival.
                GetObj("BossRun").transform.DOMove(GetObj("BossWangLao").transform.position, 1).SetEase(Ease.Linear).OnComplete(delegate ()
                {
                    CloseObj("BossRun");
                    OpenObj("BossShouTaoLao");
                    StartCoroutine(Delety(0.5f, delegate ()
                    {
                        CloseObj("PiKaQiu");
                        OpenObj("PiKaQiuDian");
                        StartCoroutine(Delety(0.5f, delegate ()
                        {
                            CloseObj("PiKaQiuDian");
                            OpenObj("PiKaQiu");
                            CloseObj("iPadWater");
                            CloseObj("BossShouTaoLao");
                            OpenObj("BossRun2");
                            GetObj("BossRun2").transform.DOMove(startPos, 1).OnComplete(delegate ()
                            {
                                CloseObj("BossRun2");
                                OpenObj("Boss");
                                OpenObj("iPad");
                                GameOver("手套捞");
                            });
                        }));
                    }));
                });
            }
            else
            {
                // With water but neither both items nor Wang or ShouTao, the tap changes nothing.
                UIGameManager.Instance.isGameStart = true;
            }
        }

            else
            {
            // Without iPadWater the player does the fishing. PlayerLao replaces Player, PiKaQiu
            // flashes PiKaQiuDian, and the scene ends with Dian and GameOver.
            UIGameManager.Instance.isGameStart = false;
            CloseObj("Player");
            OpenObj("PlayerLao");
            StartCoroutine(Delety(0.5f, delegate ()
            {
                CloseObj("PiKaQiu");
                OpenObj("PiKaQiuDian");
                StartCoroutine(Delety(0.5f, delegate ()
                {
                    CloseObj("PiKaQiuDian");
                    OpenObj("PiKaQiu");
                    CloseObj("PlayerLao");
                    OpenObj("Dian");
                    GameOver("男主捞被电");
                }));
            }));
        }
    }
}
