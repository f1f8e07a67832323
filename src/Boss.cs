/*
 * Runs the boss character's reactions when items are used on it. PlayAction binds numeric ids to
 * handlers through the base class's ConstainIdOnce, ConstainIdRepeat and ConstainIdOver. Each
 * handler checks which boss-state object is active with GetObj(...).activeSelf and swaps scene
 * objects with OpenObj and CloseObj. It then ends in a win (PlayerWin, usually with isGameStart
 * set back to true) or in GameOver with a message. The handlers share the set of active named
 * objects and UIGameManager.Instance.isGameStart, so earlier reactions decide what later ones do.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Timers;
using DG.Tweening;

public class Boss : BaseProp
{
    /// <summary>
    /// Waypoints for BossZhi's path in ShowXiQue, read in array order at call time, so the array
    /// length sets the number of path points.
    /// </summary>
    public Transform[] moveTranPos;

    /// <summary>
    /// base.PlayAction() runs before any registration. One callback can serve several ids:
    /// ShowPhone is bound to 116 and 117, and 159 and 160 run the same body. When each registration
    /// fires is decided by the base class.
    /// </summary>
    public override void PlayAction()
    {
        base.PlayAction();

        // Id 142 only hides ShiZijia2 and touches no game state.
        ConstainIdRepeat(142, () =>
        {
            CloseObj("ShiZijia2");
        });

        ConstainIdOnce(102, ShowGanMao);


        ConstainIdOnce(116, ShowPhone);

        ConstainIdOnce(117, ShowPhone);

        ConstainIdOnce(118, ShowDoublePhone);


        ConstainIdOnce(136, ShowQingJiaTiao);

        ConstainIdOver(123, ShowSingleQiQiu);

        ConstainIdOnce(124, ShowQiQiu);

        ConstainIdRepeat(126, ShowJianDao);

        ConstainIdRepeat(130, ShowHongHuang);

        ConstainIdRepeat(131, ShowJiaSha);

        ConstainIdOver(138, ShowCola);


        // Each of these four ids passes the name of the object to reveal, and every one ends in an
        // immediate loss through ZhengKuErro1.
        ConstainIdOnce(148, () => { ZhengKuErro1("Apple2"); });
        ConstainIdOnce(149, () => { ZhengKuErro1("JiaYa2"); });
        ConstainIdOnce(152, () => { ZhengKuErro1("Quan2"); });
        ConstainIdOnce(150, () => { ZhengKuErro1("KuLouTou2"); });

        // Ids 151 to 155 lose after a two-step reveal. Only 156 goes to ZhengKu, which uses the
        // same reveal but ends in a win.
        ConstainIdOnce(151, () => { ZhengKuErro2("BoxNo"); });
        ConstainIdOnce(153, () => { ZhengKuErro2("AppleBox"); });
        ConstainIdOnce(154, () => { ZhengKuErro2("KuLouTouBox"); });
        ConstainIdOnce(155, () => { ZhengKuErro2("JiaYaBox"); });
        ConstainIdOnce(156, () => { ZhengKu("QuanBox"); });


        // A win shows Yes and PlayerWin, and a loss for 159 or 160 shows No and PlayerGui. In both
        // cases the player is hidden first through HidePlayer.
        ConstainIdOnce(161, () =>
        {
            OpenObj("Yes");
            UIGameManager.Instance.HidePlayer();
            OpenObj("PlayerWin");

        });
        ConstainIdOver(160, () =>
        {
            OpenObj("No");
            UIGameManager.Instance.HidePlayer();
            OpenObj("PlayerGui");
            GameOver("不够凶啊");
        });
        ConstainIdOver(159, () =>
        {
            OpenObj("No");
            UIGameManager.Instance.HidePlayer();
            OpenObj("PlayerGui");
            GameOver("不够凶啊");
        });

        // Ids 163 and 176 build a combined state. The first to arrive turns plain Boss into its
        // single variant, and the second finds the other variant active and turns it into
        // BossYanJingAndShan. With none of these states active, nothing changes.
        ConstainIdOnce(163, () =>
        {
            if (GetObj("Boss").activeSelf)
            {
                OpenObj("BossShan");
                CloseObj("Boss");
            }
            else if (GetObj("BossYanJing").activeSelf)
            {
                OpenObj("BossYanJingAndShan");
                CloseObj("BossYanJing");
            }
        });
        ConstainIdOnce(176, () =>
        {
            if (GetObj("Boss").activeSelf)
            {
                OpenObj("BossYanJing");
                CloseObj("Boss");
            }
            else if (GetObj("BossShan").activeSelf)
            {
                OpenObj("BossYanJingAndShan");
                CloseObj("BossShan");
            }
        });



        // The states are checked in order, and plain Boss has no branch, so 164 does nothing
        // before 163 or 176. Each branch calls TakeAway, swaps in its SaoBa variant and slides it
        // over 1 second to the end marker's localPosition. That value is applied in the mover's
        // own parent space.
        ConstainIdRepeat(164, () =>
        {
            if (GetObj("BossShan").activeSelf)
            {
                TakeAway();
                OpenObj("BossShanAndSaoBa");
                CloseObj("BossShan");
                GetObj("BossShanAndSaoBa").transform.DOLocalMove(GetObj("BossYanJingAndShanAndSaoBaEnd").transform.localPosition, 1);
            }
            else if (GetObj("BossYanJing").activeSelf)
            {
                TakeAway();
                OpenObj("BossYanJingAndSaoBa");
                CloseObj("BossYanJing");
                GetObj("BossYanJingAndSaoBa").transform.DOLocalMove(GetObj("BossYanJingAndShanAndSaoBaEnd").transform.localPosition, 1);
            }
            else if (GetObj("BossYanJingAndShan").activeSelf)
            {
                TakeAway();
                OpenObj("BossYanJingAndShanAndSaoBa");
                CloseObj("BossYanJingAndShan");
                GetObj("BossYanJingAndShanAndSaoBa").transform.DOLocalMove(GetObj("BossYanJingAndShanAndSaoBaEnd").transform.localPosition, 1);
            }
        });

        ConstainIdOnce(169, ShowXiQue);
    }

    /// <summary>
    /// Outcome depends on FengShan.Action, which replaces Boss with BossBiTi. With plain Boss this
    /// is an immediate loss. With BossBiTi, Boss is shown again, then the Delety(1) callback swaps
    /// in the sleep objects and wins. With neither active, nothing happens.
    /// </summary>
    private void ShowGanMao()
    {
        if (GetObj("Boss").activeSelf)
        {
            UIGameManager.Instance.isGameStart = false;
            OpenObj("9992");
            CloseObj("Boss");
            OpenObj("BossQuestion");

            CloseObj("Player");
            OpenObj("PlayerGui");
            GameOver("给感冒药没风");
        }
        else if (GetObj("BossBiTi").activeSelf)
        {
            // isGameStart is cleared before the delayed callback, so input stays blocked until
            // that callback sets it true again.
            UIGameManager.Instance.isGameStart = false;
            OpenObj("9992");
            GetComponent<Image>().enabled = false;
            OpenObj("Boss");
            StartCoroutine(Delety(1, () =>
            {
                CloseObj("Boss");
                OpenObj("BossSleep");
                OpenObj("BossSleep2");

                CloseObj("Player");
                OpenObj("PlayerWin");
                UIGameManager.Instance.isGameStart = true;
            }));
        }
    }
    /// <summary>
    /// Used for both 116 and 117, and it ends with an empty message rather than null.
    /// </summary>
    private void ShowPhone()
    {
        GetComponent<Image>().enabled = false;
        OpenObj("Boss2");
        GameOver("");
    }
    /// <summary>
    /// The sound is skipped when no SoundManager exists. The win path leaves isGameStart unchanged.
    /// </summary>
    private void ShowDoublePhone()
    {
        GetComponent<Image>().enabled = false;
        if (SoundManager.Instance != null)
        {
            SoundManager.Instance.PlayEffect(SoundType.ZiPai);
        }
        OpenObj("BossMang");
        CloseObj("Player");
        OpenObj("PlayerWin");
    }
    /// <summary>
    /// Only levels 10 and 14 do anything, and the two checks are separate ifs. At level 10,
    /// HeartBad2 wins, HeartGood2 loses after Delety(0.5f), and anything else loses with a null
    /// message. At level 14, an active PlayerLa3 wins, and otherwise the loss message depends on
    /// whether Player is still active.
    /// </summary>
    private void ShowQingJiaTiao()
    {
        if (UIGameManager.Instance.currentLevel == 10)
        {
            if (GetObj("HeartBad2").activeSelf)
            {
                OpenObj("BossTong");
                CloseObj("Player");
                OpenObj("PlayerWin");
                gameObject.SetActive(false);
            }
            else if (GetObj("HeartGood2").activeSelf)
            {
                UIGameManager.Instance.isGameStart = false;
                GetComponent<Image>().enabled = false;
                OpenObj("BossAngry");
                StartCoroutine(Delety(0.5f, () =>
                {
                    CloseObj("Player");
                    OpenObj("PlayerBang");
                    GameOver("烧死情侣");
                }));
            }
            else
            {
                UIGameManager.Instance.isGameStart = false;
                GetComponent<Image>().enabled = false;
                OpenObj("BossAngry");
                GameOver(null);
            }
        }
        if (UIGameManager.Instance.currentLevel == 14)
        {
            if (GetObj("PlayerLa3").activeSelf)
            {
                OpenObj("Yes");
                CloseObj("PlayerLa3");
                OpenObj("PlayerWin");
            }
            else
            {
                UIGameManager.Instance.isGameStart = false;
                OpenObj("No");
                if (GetObj("Player").activeSelf)
                {
                    GameOver("没病装病？");
                }
                else
                {
                    GameOver("不够辣");
                    print(321);
                }
            }
        }
    }

    /// <summary>
    /// A loss in two steps: BossSingleQiQiu appears, then the Delety(0.5f) callback swaps it for
    /// BossSingleQiQiuQI and calls GameOver.
    /// </summary>
    private void ShowSingleQiQiu()
    {
        GetComponent<Image>().enabled = false;
        OpenObj("BossSingleQiQiu");
        StartCoroutine(Delety(0.5f, () =>
         {
             CloseObj("BossSingleQiQiu");
             OpenObj("BossSingleQiQiuQI");
             GameOver("气球不够");
         }));
    }

    /// <summary>
    /// FengOpen decides the outcome. With it active, BossQiQiu's Animator is enabled and the
    /// Delety(2) callback wins.
    /// </summary>
    private void ShowQiQiu()
    {
        UIGameManager.Instance.isGameStart = false;

        GetComponent<Image>().enabled = false;
        OpenObj("BossQiQiu");
        if (GetObj("FengOpen").activeSelf)
        {
            GetObj("BossQiQiu").GetComponent<Animator>().enabled = true;
            StartCoroutine(Delety(2, () =>
             {
                 UIGameManager.Instance.isGameStart = true;
                 CloseObj("Player");
                 OpenObj("PlayerWin");
             }));
        }
        else
        {
            // The start position is captured before the outward tween so the return tween can
            // reuse it. GameOver is scheduled by Delety(1) while that 2-second return tween is
            // still running.
            Vector3 startPos = GetObj("BossQiQiu").transform.position;
            GetObj("BossQiQiu").transform.DOMove(GetObj("BossQiQiuEnd2").transform.position, 2).OnComplete(() =>
            {
                CloseObj("BossQiQiu2");
                OpenObj("BossQiQiuQi");
                GetObj("BossQiQiu").transform.DOMove(startPos, 2);
                StartCoroutine(Delety(1, () =>
                {
                    GameOver("电扇没开");
                }));
            });
        }


    }


    /// <summary>
    /// Id 126 pairs with 131 (ShowJiaSha), and either order reaches BossNoJiaoSha with FoSmileDa.
    /// From plain Boss, this handler leaves BossNo and FoSmile. The object is deactivated after
    /// use, and no Delety coroutine is started here, since Unity stops coroutines on an inactive
    /// object.
    /// </summary>
    private void ShowJianDao()
    {
        if (GetObj("Boss").activeSelf)
        {
            TakeAway();
            OpenObj("BossNo");
            CloseObj("Fo");
            OpenObj("FoSmile");
            gameObject.SetActive(false);
        }
        else if (GetObj("BossJiaoSha").activeSelf)
        {
            UIGameManager.Instance.isGameStart = false;
            TakeAway();
            OpenObj("BossNoJiaoSha");
            CloseObj("FoSmile");
            OpenObj("FoSmileDa");
            UIGameManager.Instance.isGameStart = true;
            gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Both branches lose with the same message. Only Boss and BossNo are handled, so after
    /// ShowJiaSha has produced BossJiaoSha this handler does nothing.
    /// </summary>
    private void ShowHongHuang()
    {
        if (GetObj("Boss").activeSelf)
        {
            UIGameManager.Instance.isGameStart = false;
            TakeAway();
            GetComponent<Image>().enabled = false;
            OpenObj("BossHongHuang");
            CloseObj("Fo");
            OpenObj("FoNo");
            GameOver("穿错衣服");
        }
        else if (GetObj("BossNo").activeSelf)
        {
            UIGameManager.Instance.isGameStart = false;
            TakeAway();
            GetComponent<Image>().enabled = false;
            OpenObj("BossNoHongHuang");
            CloseObj("FoSmile");
            OpenObj("FoNo");
            GameOver("穿错衣服");
        }
    }

    /// <summary>
    /// The mirror of ShowJianDao. From plain Boss it leaves BossJiaoSha and FoSmile and deactivates
    /// the object. From BossNo it completes the pair, and isGameStart is cleared and restored
    /// within the same call.
    /// </summary>
    private void ShowJiaSha()
    {
        if (GetObj("Boss").activeSelf)
        {
            TakeAway();
            GetComponent<Image>().enabled = false;
            OpenObj("BossJiaoSha");
            CloseObj("Fo");
            OpenObj("FoSmile");
            gameObject.SetActive(false);
            GetComponent<Image>().enabled = true;
        }
        else if (GetObj("BossNo").activeSelf)
        {
            UIGameManager.Instance.isGameStart = false;
            TakeAway();
            GetComponent<Image>().enabled = false;
            OpenObj("BossNoJiaoSha");

            CloseObj("FoSmile");
            OpenObj("FoSmileDa");
            UIGameManager.Instance.isGameStart = true;
        }
    }
    /// <summary>
    /// ColaPen and BossXia appear first, then the Delety(1) callback shows the floating and sea
    /// objects and wins.
    /// </summary>
    private void ShowCola()
    {
        GetComponent<Image>().enabled = false;
        OpenObj("ColaPen");
        OpenObj("BossXia");
        StartCoroutine(Delety(1, () =>
         {
             CloseObj("BossXia");
             OpenObj("BossPiao");
             OpenObj("ColaSea");
             OpenObj("ColaSea2");

             CloseObj("Player");
             OpenObj("PlayerWin");
             UIGameManager.Instance.isGameStart = true;
         }));
    }
    /// <summary>
    /// Immediate loss. objName is opened directly, next to BossQuestion and PlayerGui.
    /// </summary>
    private void ZhengKuErro1(string objName)
    {
        UIGameManager.Instance.isGameStart = false;
        OpenObj(objName);
        GetComponent<Image>().enabled = false;
        OpenObj("BossQuestion");
        CloseObj("Player");
        OpenObj("PlayerGui");
        GameOver(null);
    }
    /// <summary>
    /// Two chained Delety(1) steps. The inner one starts only inside the outer callback, so they
    /// run one after the other. The first step plays the sound, removes Box and BossQuestion and
    /// reveals objName with BossJing. The second replaces BossJing with BossAngry and loses.
    /// </summary>
    private void ZhengKuErro2(string objName)
    {
        UIGameManager.Instance.isGameStart = false;
        OpenObj("Box");
        GetComponent<Image>().enabled = false;
        OpenObj("BossQuestion");
        StartCoroutine(Delety(1, () =>
         {
             if (SoundManager.Instance != null)
             {
                 SoundManager.Instance.PlayEffect(SoundType.TanHuang);
             }
             CloseObj("BossQuestion");
             CloseObj("Box");
             OpenObj(objName);
             OpenObj("BossJing");
             StartCoroutine(Delety(1, () =>
             {
                 CloseObj("BossJing");
                 OpenObj("BossAngry");

                 CloseObj("Player");
                 OpenObj("PlayerGui");
                 GameOver("吓到老板了");
             }));
         }));
    }
    /// <summary>
    /// Same reveal sequence as ZhengKuErro2, except the second step shows the sleep objects, wins
    /// and sets isGameStart true.
    /// </summary>
    private void ZhengKu(string objName)
    {
        UIGameManager.Instance.isGameStart = false;
        OpenObj("Box");
        GetComponent<Image>().enabled = false;
        OpenObj("BossQuestion");
        StartCoroutine(Delety(1, () =>
         {
             if (SoundManager.Instance != null)
             {
                 SoundManager.Instance.PlayEffect(SoundType.TanHuang);
             }
             CloseObj("BossQuestion");
             CloseObj("Box");
             OpenObj(objName);
             OpenObj("BossJing");
             StartCoroutine(Delety(1, () =>
             {
                 CloseObj("BossJing");
                 OpenObj("BossSleep1");
                 OpenObj("BossSleep2");

                 CloseObj("Player");
                 OpenObj("PlayerWin");
                 UIGameManager.Instance.isGameStart = true;
             }));
         }));
    }

    /// <summary>
    /// The waypoints are copied before any tween starts. Without an active PlayerNiuLang, only
    /// BossZhi is opened and this object is deactivated.
    /// </summary>
    private void ShowXiQue()
    {
        GetComponent<Image>().enabled = false;

        Vector3[] pos = new Vector3[moveTranPos.Length];
        for (int p = 0; p < moveTranPos.Length; p++)
        {
            pos[p] = moveTranPos[p].position;
        }
        OpenObj("BossZhi");
        if (GetObj("PlayerNiuLang").activeSelf)
        {
            UIGameManager.Instance.isGameStart = false;
            OpenObj("YinHe");
            StartCoroutine(Delety(1, () =>
             {
                 // After Delety(1), an active KuLou wins at once. Otherwise XiQue flies to QueQiao
                 // over 2 seconds, then BossZhi follows pos over 2 seconds as a CatmullRom path
                 // (PathMode.Ignore, resolution 15), and the game is lost.
                 if (GetObj("KuLou").activeSelf)
                 {
                     CloseObj("PlayerNiuLang");
                     OpenObj("PlayerWin");
                     CloseObj("BossZhi");
                     OpenObj("BossZhiCry");
                     UIGameManager.Instance.isGameStart = true;
                 }
                 else
                 {
                     GetObj("XiQue").transform.DOMove(GetObj("QueQiao").transform.position, 2).OnComplete(() =>
                     {
                         CloseObj("XiQue");
                         OpenObj("QueQiao");
                         GetObj("BossZhi").transform.DOPath(pos, 2, PathType.CatmullRom, PathMode.Ignore, 15).OnComplete(() =>
                         {
                             CloseObj("PlayerNiuLang");
                             OpenObj("PlayerGui");
                             GameOver("喜鹊在");
                         });
                     });
                 }
             }));
        }
        else
        {
            gameObject.SetActive(false);
        }

    }
}
