/*
 * A scene prop whose action passes three id/callback pairs to ConstainIdOnce: 140 opens Mi and
 * Mi2, 141 plays a boss sequence and 146 plays a transformation sequence. Each sequence toggles
 * named scene objects, moves some of them with DOTween and ends in either a win pose or GameOver.
 * The outcome depends on which objects are active when the callback runs, so the order in which
 * ids arrive changes the result. isGameStart is cleared when a sequence starts and is set back to
 * true only on the win paths.
 */
using DG.Tweening;
using UnityEngine;

public class Windows : BaseProp
{
    public override void PlayAction()
    {
        // The base action runs before the id checks.
        base.PlayAction();
        ConstainIdOnce(140, () =>
        {
            OpenObj("Mi");
            OpenObj("Mi2");
        });
        ConstainIdOnce(141, ShowSeTu);
        ConstainIdOnce(146, ShowPi);
    }

    private void ShowSeTu()
    {
        OpenObj("SeTu2");
        // There are four cases. If YanJing is active, the boss is startled and the game fails,
        // whether or not Mi is open. If YanJing is not active, the boss walks to BossNian; the
        // player wins when Mi is open, and otherwise the boss walks back and the game fails.
        if (GetObj("Mi").activeSelf)
        {
            if (GetObj("YanJing").activeSelf)
            {
                // While isGameStart is false, checks such as the one in Tutorial.Action return
                // early, so nothing else can act during the sequence.
                UIGameManager.Instance.isGameStart = false;
                CloseObj("YanJing");
                CloseObj("Boss");
                OpenObj("BossJing");
                //boss惊吓
                StartCoroutine(Delety(1f, () =>
                {
                    // Runs inside the callback handed to Delety with 1f.
                    CloseObj("BossJing");
                    OpenObj("BossJingXue");
                    CloseObj("Player");
                    OpenObj("PlayerGui");
                    GameOver("没过来");
                }));
                //失败
            }
            else
            {
                UIGameManager.Instance.isGameStart = false;
                CloseObj("Boss");
                OpenObj("BossWalk");
                // Two 2-second DOMoveX legs change only x, ending at the x of BossWalk2 and then
                // BossNian; each OnComplete swaps which walk object is shown.
                GetObj("BossWalk").transform.DOMoveX(GetObj("BossWalk2").transform.position.x, 2f).OnComplete(() =>
                {
                    CloseObj("BossWalk");
                    OpenObj("BossWalk2");
                    GetObj("BossWalk2").transform.DOMoveX(GetObj("BossNian").transform.position.x, 2f).OnComplete(() =>
                    {
                        CloseObj("BossWalk2");
                        OpenObj("BossNian");
                        CloseObj("Player");
                        OpenObj("PlayerWin");
                        // Only this win path and the one in ShowPi restore isGameStart.
                        UIGameManager.Instance.isGameStart = true;
                    });
                });
            }
        }
        else
        {
            if (GetObj("YanJing").activeSelf)
            {
                UIGameManager.Instance.isGameStart = false;
                CloseObj("YanJing");
                CloseObj("Boss");
                OpenObj("BossJing");
                //boss惊吓
                StartCoroutine(Delety(1f, () =>
                {
                    CloseObj("BossJing");
                    OpenObj("BossJingXue");
                    CloseObj("Player");
                    OpenObj("PlayerGui");
                    GameOver("没过来");
                }));
                //失败
            }
            else
            {
                UIGameManager.Instance.isGameStart = false;
                CloseObj("Boss");
                OpenObj("BossWalk");
                GetObj("BossWalk").transform.DOMoveX(GetObj("BossWalk2").transform.position.x, 2f).OnComplete(() =>
                {
                    CloseObj("BossWalk");
                    OpenObj("BossWalk2");
                    GetObj("BossWalk2").transform.DOMoveX(GetObj("BossNian").transform.position.x, 2f).OnComplete(() =>
                    {
                        StartCoroutine(Delety(1f, () =>
                        {
                            // Rotation is reset to identity before the return leg back toward
                            // BossWalk's x.
                            GetObj("BossWalk2").transform.rotation=Quaternion.Euler(0, 0, 0);
                            GetObj("BossWalk2").transform.DOMoveX(GetObj("BossWalk").transform.position.x, 2f).OnComplete(() =>
                            {
                                CloseObj("BossWalk2");
                                OpenObj("BossWalk");
                                // The return ends at Boss's x, and Boss is shown again before the
                                // failure.
                                GetObj("BossWalk").transform.DOMoveX(GetObj("Boss").transform.position.x, 2f).OnComplete(() =>
                                {
                                    CloseObj("BossWalk");
                                    OpenObj("Boss");
                                    CloseObj("Player");
                                    OpenObj("PlayerGui");
                                    GameOver("没黏住");
                                });
                            });

                        }));
                        //失败
                    });
                });
            }
        }
    }
    private void ShowPi()
    {
        UIGameManager.Instance.isGameStart = false;
        OpenObj("Pi2");
        // The active state of BossChaoRen decides the result; its Animator is enabled only here.
        if (GetObj("BossChaoRen").activeSelf)
        {
            GetObj("BossChaoRen").GetComponent<Animator>().enabled=true;
            // The sound is skipped when no SoundManager instance exists.
            if (SoundManager.Instance!=null)
            {
                SoundManager.Instance.PlayEffect(SoundType.ChaoRen);
            }
            StartCoroutine(Delety(1f,()=> {
                CloseObj("Player");
                OpenObj("PlayerWin");
                UIGameManager.Instance.isGameStart = true;
            }));
        }
        else
        {
            // The failure branch passes 2f instead of 1f and closes Pi2 before GameOver.
            StartCoroutine(Delety(2f, () => {
                CloseObj("Pi2");
                CloseObj("Player");
                OpenObj("PlayerGui");
                GameOver("没变超人");
            }));
        }
    }
}
