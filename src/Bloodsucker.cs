/*
 * Plays the vampire prop's animated outcomes on a UI canvas and picks a scripted scene from which
 * named objects are active. Action is the tap response and returns early unless
 * UIGameManager.Instance.isGameStart is set. PlayAction registers ShowBloodsuckerBad under id 142
 * with ConstainIdOnce. Both paths clear isGameStart, hide this prop's own Image and then run a
 * chain of DOTween moves; each OnComplete callback starts the next step and toggles objects by
 * name with OpenObj and CloseObj. Every chain ends either in GameOver with a result string or, on
 * a win, by showing PlayerWin and setting isGameStart back to true.
 */
using System;
using UnityEngine.UI;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// 吸血鬼
/// </summary>
public class Bloodsucker : BaseProp
{
    /// <summary>
    /// Chooses one of three scenes by priority: XiaoChouGirl active comes before Boss active, and
    /// the last branch runs only when neither is. Only the Boss branch ends in a win.
    /// </summary>
    public void Action()
    {
        if(!UIGameManager.Instance.isGameStart)
        {
            return;
        }
        // Cleared before anything else, so a repeat tap hits the early return above while the
        // tweens run. Only the win branch in this method sets it back.
        UIGameManager.Instance.isGameStart = false;
        // This prop's own Image is hidden while the BloodsuckerRun object, opened next, is shown
        // in its place.
        transform.GetComponent<Image>().enabled = false;
        OpenObj("BloodsuckerRun");
        // Sound is skipped when no SoundManager instance exists, so the animation runs either way.
        if(SoundManager.Instance != null)
        {
            SoundManager.Instance.PlayBgm2(SoundType.XiXueGuiNu, false);
        }
        if (GetObj("XiaoChouGirl").activeSelf)               
        {
            // Runs left to local x -677 at constant speed over 2 seconds. It then calls
            // ChangeBgPosition(0) and starts the last leg through Delety with 0.3f.
            GetObj("BloodsuckerRun").transform.DOLocalMoveX(-677, 2).SetEase(Ease.Linear).OnComplete(delegate ()
            {
                UIGameManager.Instance.ChangeBgPosition(0);
                StartCoroutine(Delety(0.3f, delegate ()
                {
                    // The move to BloodsuckerRunEnd5 and the scale to 0.8 below both last 2
                    // seconds, so they start and end together. GameOver is attached only to the
                    // move.
                    GetObj("BloodsuckerRun").transform.DOLocalMove(GetObj("BloodsuckerRunEnd5").transform.localPosition, 2)
                    .SetEase(Ease.Linear).OnComplete(delegate ()
                    {
                        CloseObj("XiaoChouGirl");
                        OpenObj("XiaoChouGirlBao");
                        GameOver("女同事暴走");
                    });
                    GetObj("BloodsuckerRun").transform.DOScale(new Vector3(0.8f, 0.8f), 2);
                }));
            });
        }
        else if (GetObj("Boss").activeSelf == true)
        {
            // Boss branch: five linear legs chained through OnComplete, taking 2 + 0.5 + 4 + 0.5 +
            // 2 = 9 seconds. Each leg targets a marker's localPosition, which lands on the marker
            // only when marker and mover share a parent.
            GetObj("BloodsuckerRun").transform.DOLocalMove(GetObj("BloodsuckerEnd1").transform.localPosition, 2).SetEase(Ease.Linear).OnComplete(delegate ()
            {    
                GetObj("BloodsuckerRun").transform.DOLocalMove(GetObj("BloodsuckerEnd2").transform.localPosition, 0.5f).SetEase(Ease.Linear).OnComplete(delegate ()
                {
                    GetObj("BloodsuckerRun").transform.DOLocalMove(GetObj("BloodsuckerEnd3").transform.localPosition, 4).SetEase(Ease.Linear).OnComplete(delegate ()
                    {
                        GetObj("BloodsuckerRun").transform.DOLocalMove(GetObj("BloodsuckerRunEnd4").transform.localPosition, 0.5f).SetEase(Ease.Linear).OnComplete(delegate () 
                        {
                            // The running sprite is swapped for BloodsuckerRunEnd4, which serves as
                            // the moving sprite for the last leg.
                            CloseObj("BloodsuckerRun");
                            OpenObj("BloodsuckerRunEnd4");
                            GetObj("BloodsuckerRunEnd4").transform.DOLocalMove(GetObj("BloodsuckerEnd5").transform.localPosition, 2).SetEase(Ease.Linear).OnComplete(delegate ()
                            {
                                // Final frame of the win: the vampire stays as BloodsuckerEnd5,
                                // the two BossDie objects replace Boss, PlayerWin replaces Player,
                                // and input is re-enabled.
                                CloseObj("BloodsuckerRunEnd4");
                                OpenObj("BloodsuckerEnd5");
                                CloseObj("Boss");
                                OpenObj("BossDie2");
                                OpenObj("BossDie1");
                                CloseObj("Player");
                                OpenObj("PlayerWin");
                                UIGameManager.Instance.isGameStart = true;
                            });
                        });
                    });
                });
            });                     
        }
        else
        {
            // Fallback when neither XiaoChouGirl nor Boss is active. It uses the same 2-second run
            // to x -677 and background switch as the first branch, but with no Delety pause before
            // heading to BloodsuckerRunEnd6.
            GetObj("BloodsuckerRun").transform.DOLocalMoveX(-677, 2).SetEase(Ease.Linear).OnComplete(delegate ()
            {             
                UIGameManager.Instance.ChangeBgPosition(0);
                GetObj("BloodsuckerRun").transform.DOLocalMove(GetObj("BloodsuckerRunEnd6").transform.localPosition, 2).SetEase(Ease.Linear)
                .OnComplete(delegate ()
                {
                    CloseObj("Player");
                    OpenObj("PlayerJing");
                    GameOver("吸男主血");
                });
            });
        }
    }

    /// <summary>
    /// Runs the base behaviour first, then registers ShowBloodsuckerBad under id 142.
    /// </summary>
    public override void PlayAction()
    {
        base.PlayAction();
        ConstainIdOnce(142, ShowBloodsuckerBad);
    }

    /// <summary>
    /// Unlike Action, this has no isGameStart guard. It clears the flag itself and shows
    /// BloodsuckerBad for the Delety 0.5f step before branching on XiaoChouGirlDuan.
    /// </summary>
    void ShowBloodsuckerBad()
    {
     
        UIGameManager.Instance.isGameStart = false;
        transform.GetComponent<Image>().enabled = false;
        OpenObj("BloodsuckerBad");
        if (SoundManager.Instance != null)
        {
            SoundManager.Instance.PlayBgm2(SoundType.XiXueGuiNu, false);
        }
        StartCoroutine(Delety(0.5f, delegate 
        {
            CloseObj("BloodsuckerBad");
            if (GetObj("XiaoChouGirlDuan").activeSelf)
            {
                OpenObj("BloodsuckerBei");
                GetObj("BloodsuckerBei").transform.DOScale(new Vector3(0.9f, 0.9f, 1), 1);
                // DOMove works in world positions, so BloodsuckerBei reaches BloodsuckerBeiEnd
                // whatever parents the two objects have. The 1-second scale tween runs alongside
                // it.
                GetObj("BloodsuckerBei").transform.DOMove(GetObj("BloodsuckerBeiEnd").transform.position, 1)
                .OnComplete(delegate ()
                {
                    CloseObj("XiaoChouGirlDuan");
                    OpenObj("XiaoChouGirlBao");
                    GameOver("世界末日");
                });
            }
            else
            {
                OpenObj("BloodsuckerRun");
                GetObj("BloodsuckerRun").transform.DOScale(new Vector3(0.9f, 0.9f, 1), 1);
                // The first leg targets BloodsuckerRunEnd1's localPosition and the next one
                // BloodsuckerRunEnd2's world position. The background switches to position 1
                // between them.
                GetObj("BloodsuckerRun").transform.DOLocalMove(GetObj("BloodsuckerRunEnd1").transform.localPosition, 1).OnComplete(delegate ()
                {
                    UIGameManager.Instance.ChangeBgPosition(1);
                    StartCoroutine(Delety(0.3f, delegate ()
                    {
                        GetObj("BloodsuckerRun").transform.DOMove(GetObj("BloodsuckerRunEnd2").transform.position, 2).OnComplete(delegate ()
                        {
                            // ShiZijia2 decides the ending. If it is active, the vampire goes back
                            // to BloodsuckerRunEnd1 and out through the door to a GameOver. If
                            // not, the boss falls asleep and the player wins.
                            if (GetObj("ShiZijia2").activeSelf)
                            {
                                GetObj("BloodsuckerRun").transform.DOLocalMove(GetObj("BloodsuckerRunEnd1").transform.localPosition, 2).OnComplete(delegate ()
                                {
                                    UIGameManager.Instance.ChangeBgPosition(0);
                                    StartCoroutine(Delety(0.3f, delegate ()
                                    {
                                        GetObj("BloodsuckerRun").transform.DOMove(GetObj("PlayerRun").transform.position, 1).OnComplete(delegate ()
                                        {
                                            // The door shows as open while the vampire passes from
                                            // PlayerRun to PlayerRunEnd, and is closed again once
                                            // the vampire is gone.
                                            CloseObj("DoorClose");
                                            OpenObj("DoorOpen");
                                            GetObj("BloodsuckerRun").transform.DOMove(GetObj("PlayerRunEnd").transform.position, 1).OnComplete(delegate ()
                                            {
                                                CloseObj("BloodsuckerRun");
                                                CloseObj("DoorOpen");
                                                OpenObj("DoorClose");
                                                GameOver("吸血鬼走了");
                                            });
                                        });
                                    }));
                                });
                            }
                            else
                            {
                                // Win ending: BloodsuckerRunEnd2 replaces the runner and BossJing
                                // shows for one Delety 0.5f step. Then both BossSleep objects and
                                // PlayerWin appear and input is re-enabled.
                                CloseObj("BloodsuckerRun");
                                OpenObj("BloodsuckerRunEnd2");
                                CloseObj("Boss");
                                OpenObj("BossJing");
                                StartCoroutine(Delety(0.5f, delegate ()
                                {
                                    CloseObj("BossJing");
                                    OpenObj("BossSleep2");
                                    OpenObj("BossSleep1");
                                    CloseObj("Player");
                                    OpenObj("PlayerWin");
                                    UIGameManager.Instance.isGameStart = true;
                                }));
                            }
                        });
                    }));
                });
            }
        }));
    }
}
