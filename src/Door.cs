/*
 * Runs the door click for several levels. Each public Action variant returns while
 * UIGameManager.Instance.isGameStart is false, then sets it false, hides this door's Image, shows
 * DoorOpen and picks an outcome from whichever marker object is active. A success branch usually
 * tweens a running sprite to an end marker and calls GameCompelete. A fail branch fades BossFind
 * in and calls GameOver with failAchievementName. Only the tutorial paths and the first two stages
 * of ActionS24 set isGameStart back to true; every other path leaves it false.
 */
using DG.Tweening;
using UnityEngine;

public class Door : BaseProp
{
    /// <summary>
    /// Passed to GameCompelete on the success paths of Action, ActionS5, ActionS14 and ActionS20.
    /// ActionS8, ActionS23 and ActionS24 pass fixed strings instead.
    /// </summary>
    public string successAchievementName;
    /// <summary>
    /// Passed to GameOver on every fail branch in this class; ActionS24 has no fail branch at all.
    /// </summary>
    public string failAchievementName;

    /// <summary>
    /// PlayerWin is checked before Player, so if both were active the success path would run.
    /// </summary>
    public void Action()
    {
        if (!UIGameManager.Instance.isGameStart)
        {
            return;
        }
        UIGameManager.Instance.isGameStart = false;

        GetComponent<UnityEngine.UI.Image>().enabled = false;
        OpenObj("DoorOpen");
        if (GetObj("PlayerWin").activeSelf)
        {
            CloseObj("PlayerWin");
            OpenObj("PlayerRun");
            // The run tween lasts 1 second, but the tutorial or completion call below runs at once
            // rather than in OnComplete, so it starts while the sprite is still moving.
            GetObj("PlayerRun").transform.DOMove(GetObj("PlayerRunEnd").transform.position, 1).OnComplete(
                () =>
                {
                    CloseObj("PlayerRun");
                });

            //显示成就
            if(Tutorial.Instance!=null)
            {
                // With a tutorial present, the door does not finish the level: input reopens, the
                // ItemPack object is reactivated and the tutorial advances to its next step.
                UIGameManager.Instance.isGameStart = true;
                ItemPack.Instance.gameObject.SetActive(true);
                Tutorial.Instance.Next();
            }
            else
            {
                GameCompelete(successAchievementName);
            }         
        }
        else if (GetObj("Player").activeSelf)
        {
            CloseObj("Player");
            OpenObj("PlayerRun");
            GetObj("PlayerRun").transform.DOMove(GetObj("PlayerRunEnd").transform.position, 1).OnComplete(
                () =>
                {
                    CloseObj("PlayerRun");
                    OpenObj("PlayerRunEnd");
                });
            // Alpha is set to 0 before BossFind is activated, so it first appears invisible and
            // DOFade then raises alpha to 1 over 1 second. GameOver is called right after the fade
            // starts, not when it ends; the other fail branches repeat this pattern.
            GetObj("BossFind").GetComponent<UnityEngine.UI.Image>().color = new Color(1, 1, 1, 0);
            OpenObj("BossFind");
            GetObj("BossFind").GetComponent<UnityEngine.UI.Image>().DOFade(1, 1);
            GameOver(failAchievementName);
        }
    }

    /// <summary>
    /// Same as Action, except that the success marker is PlayerKeNan, the running sprite is
    /// PlayerKeNanRun and there is no tutorial branch.
    /// </summary>
    public void ActionS5()
    {
        if (!UIGameManager.Instance.isGameStart)
        {
            return;
        }
        UIGameManager.Instance.isGameStart = false;

        GetComponent<UnityEngine.UI.Image>().enabled = false;
        OpenObj("DoorOpen");
        if (GetObj("PlayerKeNan").activeSelf)
        {
            CloseObj("PlayerKeNan");
            OpenObj("PlayerKeNanRun");
            GetObj("PlayerKeNanRun").transform.DOMove(GetObj("PlayerRunEnd").transform.position, 1).OnComplete(
                () =>
                {
                    CloseObj("PlayerKeNanRun");
                });

            //显示成就
            GameCompelete(successAchievementName);

        }
        else if (GetObj("Player").activeSelf)
        {
            CloseObj("Player");
            OpenObj("PlayerRun");
            GetObj("PlayerRun").transform.DOMove(GetObj("PlayerRunEnd").transform.position, 1).OnComplete(
                () =>
                {
                    CloseObj("PlayerRun");
                    OpenObj("PlayerRunEnd");
                });
            GetObj("BossFind").GetComponent<UnityEngine.UI.Image>().color = new Color(1, 1, 1, 0);
            OpenObj("BossFind");
            GetObj("BossFind").GetComponent<UnityEngine.UI.Image>().DOFade(1, 1);
            GameOver(failAchievementName);
        }
    }

    /// <summary>
    /// Success here has no run animation. With PlayerTurn active, it calls GameCompelete with a
    /// fixed string at once and leaves PlayerTurn on screen.
    /// </summary>
    public void ActionS8()
    {
        if (!UIGameManager.Instance.isGameStart)
        {
            return;
        }
        UIGameManager.Instance.isGameStart = false;

        GetComponent<UnityEngine.UI.Image>().enabled = false;
        OpenObj("DoorOpen");
        if (GetObj("PlayerTurn").activeSelf)
        {
            //显示成就
            GameCompelete("隐身跑路");

        }
        else if (GetObj("Player").activeSelf)
        {
            CloseObj("Player");
            OpenObj("PlayerRun");
            GetObj("PlayerRun").transform.DOMove(GetObj("PlayerRunEnd").transform.position, 1).OnComplete(
                () =>
                {
                    CloseObj("PlayerRun");
                    OpenObj("PlayerRunEnd");
                });
            GetObj("BossFind").GetComponent<UnityEngine.UI.Image>().color = new Color(1, 1, 1, 0);
            OpenObj("BossFind");
            GetObj("BossFind").GetComponent<UnityEngine.UI.Image>().DOFade(1, 1);
            GameOver(failAchievementName);
        }
    }

    /// <summary>
    /// Success is decided by the Yes object rather than by a player sprite, and the branch closes
    /// PlayerLa3 instead of the object it checked.
    /// </summary>
    public void ActionS14()
    {
        if (!UIGameManager.Instance.isGameStart)
        {
            return;
        }
        UIGameManager.Instance.isGameStart = false;

        GetComponent<UnityEngine.UI.Image>().enabled = false;
        OpenObj("DoorOpen");
        if (GetObj("Yes").activeSelf)
        {
            CloseObj("PlayerLa3");
            OpenObj("PlayerRun");
            GetObj("PlayerRun").transform.DOMove(GetObj("PlayerRunEnd").transform.position, 1).OnComplete(
                () =>
                {
                    CloseObj("PlayerRun");
                });

            //显示成就
            GameCompelete(successAchievementName);      
        }
        else if (GetObj("Player").activeSelf)
        {
            CloseObj("Player");
            OpenObj("PlayerRun");
            GetObj("PlayerRun").transform.DOMove(GetObj("PlayerRunEnd").transform.position, 1).OnComplete(
                () =>
                {
                    CloseObj("PlayerRun");
                    OpenObj("PlayerRunEnd");
                });
            GetObj("BossFind").GetComponent<UnityEngine.UI.Image>().color = new Color(1, 1, 1, 0);
            OpenObj("BossFind");
            GetObj("BossFind").GetComponent<UnityEngine.UI.Image>().DOFade(1, 1);
            GameOver(failAchievementName);

        }
    }

    /// <summary>
    /// Three outcomes: PlayerWin succeeds through PlayerRun2, Player fails through PlayerRun, and
    /// PlayerNiuLang also fails but runs PlayerRun2 toward PlayerRun2End.
    /// </summary>
    public void ActionS23()
    {
        if (!UIGameManager.Instance.isGameStart)
        {
            return;
        }
        UIGameManager.Instance.isGameStart = false;

        GetComponent<UnityEngine.UI.Image>().enabled = false;
        OpenObj("DoorOpen");
        if (GetObj("PlayerWin").activeSelf)
        {
            CloseObj("PlayerWin");
            OpenObj("PlayerRun2");
            GetObj("PlayerRun2").transform.DOMove(GetObj("PlayerRun2End").transform.position, 1).OnComplete(
                () =>
                {
                    CloseObj("PlayerRun2");
                });

            //显示成就
            GameCompelete("分隔两地");

        }
        else if (GetObj("Player").activeSelf)
        {
            CloseObj("Player");
            OpenObj("PlayerRun");
            GetObj("PlayerRun").transform.DOMove(GetObj("PlayerRunEnd").transform.position, 1).OnComplete(
                () =>
                {
                    CloseObj("PlayerRun");
                    OpenObj("PlayerRunEnd");
                });
            GetObj("BossFind").GetComponent<UnityEngine.UI.Image>().color = new Color(1, 1, 1, 0);
            OpenObj("BossFind");
            GetObj("BossFind").GetComponent<UnityEngine.UI.Image>().DOFade(1, 1);
            GameOver(failAchievementName);

        }
        else if (GetObj("PlayerNiuLang").activeSelf)
        {
            CloseObj("PlayerNiuLang");
            OpenObj("PlayerRun2");
            GetObj("PlayerRun2").transform.DOMove(GetObj("PlayerRun2End").transform.position, 1).OnComplete(
                () =>
                {
                    CloseObj("PlayerRun2");
                    // As in the other fail branches, the end marker itself is opened once the run
                    // tween completes.
                    OpenObj("PlayerRun2End");
                });
            GetObj("BossFind").GetComponent<UnityEngine.UI.Image>().color = new Color(1, 1, 1, 0);
            OpenObj("BossFind");
            GetObj("BossFind").GetComponent<UnityEngine.UI.Image>().DOFade(1, 1);
            GameOver(failAchievementName);

        }
    }

    /// <summary>
    /// startPos and num are used only by ActionS24. num counts its calls, and startPos holds
    /// PlayerRun's position from the first call so that later runs can start from the same spot.
    /// </summary>
    private Vector3 startPos;
    private int num;
    /// <summary>
    /// A three-stage sequence on one door. The first call, with neither BanWan nor ShenYe active,
    /// runs the player out, shows BanWan and swaps H for H2. The next call, with BanWan active,
    /// swaps to ShenYe and H3. The call made with ShenYe active ends the level. The first two
    /// stages restore the door image, close DoorOpen and reopen input, so the same door can be
    /// clicked again.
    /// </summary>
    public void ActionS24()
    {
        if (!UIGameManager.Instance.isGameStart)
        {
            return;
        }
        UIGameManager.Instance.isGameStart = false;

        num++;
        // num only ever increments, so startPos is read exactly once, on the first call, before
        // any tween has moved PlayerRun.
        if(num==1)
        {
            startPos = GetObj("PlayerRun").transform.position;
           
        }    

        GetComponent<UnityEngine.UI.Image>().enabled = false;
        OpenObj("DoorOpen");
        if (GetObj("BanWan").activeSelf)
        {

               CloseObj("Player");
               // The reset is needed because the previous stage's DOMove left PlayerRun at
               // PlayerRunEnd. Without it, the next tween would start and end at the same point
               // and show no movement.
               GetObj("PlayerRun").transform.position = startPos;
                OpenObj("PlayerRun");
                GetObj("PlayerRun").transform.DOMove(GetObj("PlayerRunEnd").transform.position, 1).OnComplete(
                    () =>
                    {
                        CloseObj("PlayerRun");

                    // After Delety(0.5f), the door image returns and DoorOpen closes. Black2 then
                    // covers the screen for another Delety(0.5f) while the stage objects are
                    // swapped underneath it.
                    StartCoroutine(Delety(0.5f, () => {
                        GetComponent<UnityEngine.UI.Image>().enabled = true;
                        CloseObj("DoorOpen");
                        OpenObj("Black2");
                        StartCoroutine(Delety(0.5f, () => {
                            CloseObj("Black2");
                           

                            CloseObj("BanWan");
                            OpenObj("Player");
                            OpenObj("ShenYe");
                            CloseObj("H2");
                            OpenObj("H3");

                            UIGameManager.Instance.isGameStart = true;
                        }));
                   }));
                });
               
        }
        else if (GetObj("ShenYe").activeSelf)
        {
            // Deactivating the right button object takes it off screen for the whole ending
            // sequence.
            UIGameManager.Instance.rightBtn.SetActive(false);
            CloseObj("Player");
            GetObj("PlayerRun").transform.position = startPos;
            OpenObj("PlayerRun");
            GetObj("PlayerRun").transform.DOMove(GetObj("PlayerRunEnd").transform.position, 1).OnComplete(
                () =>
                {
                    CloseObj("PlayerRun");

                    StartCoroutine(Delety(0.5f, () => {
                        GetComponent<UnityEngine.UI.Image>().enabled = true;
                        CloseObj("DoorOpen");
                        OpenObj("Black2");
                        StartCoroutine(Delety(0.5f, () => {
                            CloseObj("Black2");
                            CloseObj("ShenYe");

                            OpenObj("bg3");
                            // bg3 stays up for Delety(4) before bg4 replaces it and GameCompelete
                            // runs. isGameStart is not restored on this path.
                            StartCoroutine(Delety(4, () => {
                                CloseObj("bg3");
                                OpenObj("bg4");
                                GameCompelete("翘班成功");
                            }));
                        }));
                    }));
                });
           
        }
        else
        {
            // This stage does not reset PlayerRun's position. On the first call, startPos was just
            // read from it, so the two are already equal.
            GetComponent<UnityEngine.UI.Image>().enabled = false;
            OpenObj("DoorOpen");
            CloseObj("Player");
            OpenObj("PlayerRun");
            GetObj("PlayerRun").transform.DOMove(GetObj("PlayerRunEnd").transform.position, 1).OnComplete(
                () =>
                {
                    CloseObj("PlayerRun");

                    StartCoroutine(Delety(0.5f, () => {
                        GetComponent<UnityEngine.UI.Image>().enabled = true;
                        CloseObj("DoorOpen");
                        OpenObj("Black2");
                        StartCoroutine(Delety(0.5f, () => {
                            CloseObj("Black2");
                           
                            OpenObj("BanWan");
                            OpenObj("Player");
                            CloseObj("H");
                            OpenObj("H2");
                            UIGameManager.Instance.isGameStart = true;
                        }));
                    }));
                });
        }
    }

    /// <summary>
    /// Like Action, it branches on Yes and supports the tutorial. Both branches call
    /// UIGameManager.Instance.HidePlayer instead of closing one named sprite, and any state other
    /// than Yes active counts as failure.
    /// </summary>
    public void ActionS20()
    {
        if (!UIGameManager.Instance.isGameStart)
        {
            return;
        }
        UIGameManager.Instance.isGameStart = false;

        GetComponent<UnityEngine.UI.Image>().enabled = false;
        OpenObj("DoorOpen");
        if (GetObj("Yes").activeSelf)
        {
            //隐藏玩家
            UIGameManager.Instance.HidePlayer();
            OpenObj("PlayerRun");
            GetObj("PlayerRun").transform.DOMove(GetObj("PlayerRunEnd").transform.position, 1).OnComplete(
                () =>
                {
                    CloseObj("PlayerRun");
                });

            //显示成就
            if (Tutorial.Instance != null)
            {
                UIGameManager.Instance.isGameStart = true;
                ItemPack.Instance.gameObject.SetActive(true);
                Tutorial.Instance.Next();
            }
            else
            {
                GameCompelete(successAchievementName);
            }

        }
        else
        {
            //隐藏玩家
            UIGameManager.Instance.HidePlayer();
            OpenObj("PlayerRun");
            GetObj("PlayerRun").transform.DOMove(GetObj("PlayerRunEnd").transform.position, 1).OnComplete(
                () =>
                {
                    CloseObj("PlayerRun");
                    OpenObj("PlayerRunEnd");
                });
            GetObj("BossFind").GetComponent<UnityEngine.UI.Image>().color = new Color(1, 1, 1, 0);
            OpenObj("BossFind");
            GetObj("BossFind").GetComponent<UnityEngine.UI.Image>().DOFade(1, 1);
            GameOver(failAchievementName);

        }
    }

}
