/*
 * Handles the player figure's reactions to used items. After the base call, PlayAction registers
 * ShowKeNanNo and ShowKeNan under ids 107 and 108 with ConstainIdOver, and ShowSix and ShowNiuLang
 * under 115 and 170 with ConstainIdOnce. Each handler hides this object's Image, shows another
 * named object and animates it with DOTween and Delety steps. Each one ends either in GameOver or
 * by setting UIGameManager.Instance.isGameStart back to true. ShowNiuLang also turns moveTranPos
 * into the path the boss follows.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Player : BaseProp
{
    /// <summary>
    /// Read in array order by ShowNiuLang. Their world positions become the CatmullRom path for
    /// BossZhi.
    /// </summary>
    public Transform[] moveTranPos;

    public override void PlayAction()
    {
        base.PlayAction();
        ConstainIdOver(107, ShowKeNanNo);
        ConstainIdOver(108, ShowKeNan);
        ConstainIdOnce(115, ShowSix);
        ConstainIdOnce(170, ShowNiuLang);
    }

    /// <summary>
    /// 显示可怜
    /// </summary>
    void ShowKeNanNo()
    {
        transform.GetComponent<Image>().enabled = false;
        OpenObj("PlayerKeNanNo");      
        CloseObj("Boss");
        OpenObj("BossQuestion");
        StartCoroutine(Delety(0.5f, delegate ()
        {
            CloseObj("PlayerKeNanNo");
            OpenObj("PlayerKeNanNoRun");
            // Runs to local x 960 over 1 second and switches the background to position 1. It then
            // continues to the x of PlayerKeNanNoRunLeft before GameOver.
            GetObj("PlayerKeNanNoRun").transform.DOLocalMoveX(960, 1).SetEase(Ease.Linear).OnComplete(delegate ()
            {
                UIGameManager.Instance.ChangeBgPosition(1);
                GetObj("PlayerKeNanNoRun").transform.DOLocalMoveX(GetObj("PlayerKeNanNoRunLeft").transform.localPosition.x, 1).SetEase(Ease.Linear)
                .OnComplete(delegate ()
                {
                    CloseObj("PlayerKeNanNoRun");
                    OpenObj("PlayerKeNanNoRunLeft");
                    GameOver("少东西进去");
                });
            });
        }));
    }

    /// <summary>
    /// 显示可怜
    /// </summary>
    void ShowKeNan()
    {
        // The KeNan effect plays here and again after the background changes, each time only when
        // a SoundManager instance exists.
        if (SoundManager.Instance != null)
        {
            SoundManager.Instance.PlayEffect(SoundType.KeNan);
        }
        transform.GetComponent<Image>().enabled = false;
        OpenObj("PlayerKeNan");
        StartCoroutine(Delety(0.5f, delegate ()
        {
            CloseObj("PlayerKeNan");
            OpenObj("PlayerKeNanRun2");
            CloseObj("Boss");
            OpenObj("BossDie1");
            OpenObj("BossDie2");
            GetObj("PlayerKeNanRun2").transform.DOLocalMoveX(960, 2).SetEase(Ease.Linear).OnComplete(delegate ()
            { 
                UIGameManager.Instance.ChangeBgPosition(1);
                if (SoundManager.Instance != null)
                {
                    SoundManager.Instance.PlayEffect(SoundType.KeNan);
                }
                GetObj("PlayerKeNanRun2").transform.DOLocalMoveX(GetObj("PlayerKeNanNoRunLeft").transform.localPosition.x, 2).SetEase(Ease.Linear)
                .OnComplete(delegate ()
                {
                    // Rotation is reset to Euler (0, 0, 0) before the return trip. The run back
                    // goes to x 960, switches the background to 0 and ends at this object's own
                    // localPosition.
                    GetObj("PlayerKeNanRun2").transform.rotation = Quaternion.Euler(0, 0, 0);      
                    GetObj("PlayerKeNanRun2").transform.DOLocalMoveX(960, 2).OnComplete(delegate ()
                    {
                        UIGameManager.Instance.ChangeBgPosition(0);
                        GetObj("PlayerKeNanRun2").transform.DOLocalMove(transform.localPosition, 2).OnComplete(delegate ()       
                         {
                             CloseObj("PlayerKeNanRun2");
                             OpenObj("PlayerKeNan");
                             // PlayerKeNan is left showing while this object is deactivated, and
                             // then input is re-enabled.
                             gameObject.SetActive(false);
                             UIGameManager.Instance.isGameStart = true;
                         });
                    });
                });
            });
        }));
    }
    /// <summary>
    /// 显示吹的沙宣
    /// </summary>
    void ShowSix()
    {
        UIGameManager.Instance.isGameStart = false;
        GetComponent<Image>().enabled = false;
        OpenObj("PlayerTurn");
        // DOFade tweens the PlayerTurn Image's alpha to 0 over 2 seconds. Input comes back only
        // when the fade completes.
        GetObj("PlayerTurn").GetComponent<Image>().DOFade(0, 2).OnComplete(delegate ()
        {
            UIGameManager.Instance.isGameStart = true;
        });
    }
    /// <summary>
    /// 显示牛郎
    /// </summary>
    void ShowNiuLang()
    {
        UIGameManager.Instance.isGameStart = false;
        GetComponent<Image>().enabled = false;
        // World positions are copied into a Vector3 array first, because DOPath takes its
        // waypoints in that form.
        Vector3[] pos = new Vector3[moveTranPos.Length];
        for (int i = 0; i < moveTranPos.Length; i++)
        {
            pos[i] = moveTranPos[i].position;
        }
        OpenObj("PlayerNiuLang");
        // The scene plays only when BossZhi is active; otherwise this object is deactivated and
        // input is returned with no result. If KuLou is active once YinHe appears, the player
        // wins. Otherwise the magpie forms the bridge and the boss follows the path to a GameOver.
        if (GetObj("BossZhi").activeSelf == true)
        {
            UIGameManager.Instance.ChangeBgPosition(1);
            StartCoroutine(Delety(0.3f, delegate ()
            {
                OpenObj("YinHe");
                StartCoroutine(Delety(1, delegate ()
                {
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
                        GetObj("XiQue").transform.DOMove(GetObj("QueQiao").transform.position, 2).OnComplete(delegate ()
                        {
                            CloseObj("XiQue");
                            OpenObj("QueQiao");
                            // A 2-second DOPath through the waypoints, using CatmullRom curves,
                            // PathMode.Ignore and resolution 15.
                            GetObj("BossZhi").transform.DOPath(pos, 2, PathType.CatmullRom, PathMode.Ignore, 15, null).OnComplete(delegate ()
                            {
                                CloseObj("PlayerNiuLang");
                                OpenObj("PlayerGui");
                                GameOver("喜鹊在");
                            });
                        });
                    }
                }));
            }));
        }
        else
        {
            gameObject.SetActive(false);
            UIGameManager.Instance.isGameStart = true;
        }
    }
}
