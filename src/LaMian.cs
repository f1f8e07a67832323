/*
 * Sends characters walking to a noodle bowl according to which chopstick objects are active, then
 * decides win or loss. Action blocks input and starts up to three DOTween walk sequences. Each
 * active KuaiZI object sets its flag synchronously, and the later checks read those flags. Winning
 * needs the boss to come alone.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class LaMian : BaseProp
{
    /// <summary>
    /// Set in Action before the checks at its end and read again inside the boss's delayed
    /// callbacks, by which point all three branches have already run.
    /// </summary>
    private bool isYanjingBoy;//小哥来吃了
    private bool isXiaoChouGirl;//小妹来吃了
    private bool isBoos;//boss来吃了
    /// <summary>
    /// Captured before each outward walk so the matching return walk can go back to it.
    /// </summary>
    private Vector3 YanJingStartPos;
    private Vector3 XiaoChouGrilStartPos;
    private Vector3 BossStartPos;

    public void Action()
    {
        if (!UIGameManager.Instance.isGameStart) { return; }
        UIGameManager.Instance.isGameStart = false;
        if (GetObj("KuaiZITop").activeSelf)
        {
            isYanjingBoy = true;
            YanJingStartPos = GetObj("YanJingBoyWalk").transform.position;
            CloseObj("YanJingBoy");
            OpenObj("YanJingBoyWalk");
            GetObj("YanJingBoyWalk").transform.DOMove(GetObj("YanJingBoyEat").transform.position, 2).OnComplete(() =>
               {
                   OpenObj("YanJingBoyEat");
                   CloseObj("YanJingBoyWalk");
                   CloseObj("KuaiZITop");
                   StartCoroutine(Delety(1, () =>
                     {
                         CloseObj("YanJingBoyEat");
                         OpenObj("YanJingBoyWalk2");
                         GetObj("YanJingBoyWalk2").transform.DOMove(YanJingStartPos, 2).OnComplete(() =>
                           {
                               CloseObj("YanJingBoyWalk2");
                               OpenObj("YanJingBoy");
                           });
                     }));
               });
        }
        // The girl walks out and back with the same XiaoChouGirlWalk object and never opens an eat
        // object.
        if (GetObj("KuaiZIDown").activeSelf)
        {
            isXiaoChouGirl = true;
            XiaoChouGrilStartPos = GetObj("XiaoChouGirlWalk").transform.position;
            CloseObj("XiaoChouGirl");
            OpenObj("XiaoChouGirlWalk");
            GetObj("XiaoChouGirlWalk").transform.DOMove(GetObj("XiaoChouGirlEat").transform.position, 2).OnComplete(() =>
            {
                CloseObj("KuaiZIDown");
                StartCoroutine(Delety(1, () =>
                 {
                     GetObj("XiaoChouGirlWalk").transform.DOMove(XiaoChouGrilStartPos, 2).OnComplete(() =>
                          {
                              CloseObj("XiaoChouGirlWalk");
                              OpenObj("XiaoChouGirl");
                          });
                 }));
            });
        }
        // Only this branch decides win or loss itself. After eating and Delety(1), the boss wins
        // only if neither other flag is set. For example, with only KuaiZIRight active,
        // BossEatCheng shows, the object is deactivated and isGameStart becomes true.
        if (GetObj("KuaiZIRight").activeSelf)
        {
            isBoos = true;
            BossStartPos = GetObj("BossWalk").transform.position;
            CloseObj("Boss");
            OpenObj("BossWalk");
            GetObj("BossWalk").transform.DOMove(GetObj("BossEat").transform.position, 2).OnComplete(() =>
             {

                 OpenObj("BossEat");
                 CloseObj("BossWalk");
                 CloseObj("KuaiZIRight");
                 StartCoroutine(Delety(1, () =>
                 {
                     GetComponent<Image>().enabled = false;
                     OpenObj("Kong");
                     if (!isYanjingBoy && !isXiaoChouGirl)
                     {
                         CloseObj("BossEat");
                         OpenObj("BossEatCheng");
                         CloseObj("Player");
                         OpenObj("PlayerWin");
                         gameObject.SetActive(false);

                         UIGameManager.Instance.isGameStart = true;
                         return;
                     }


                     // With Top and Right active, the boss walks back and GameOver gets null. With
                     // all three active, it gets the both-came message.
                     CloseObj("BossEat");
                     OpenObj("BossWalk2");
                     GetObj("BossWalk2").transform.DOMove(BossStartPos, 2).OnComplete(() =>
                     {
                         CloseObj("Player");
                         OpenObj("PlayerGui");
                         if (isYanjingBoy && isXiaoChouGirl)
                         {
                             GameOver("都来吃了");
                         }
                         else
                         {
                             GameOver(null);
                         }
                     });
                 }));
             });
            ;
        }
        // Hot is removed after Delety(3) in every case.
        StartCoroutine(Delety(3, () =>
        {
            CloseObj("Hot");
        }));

        // With no chopstick active, the loss fires after Delety(2). If others came but not the
        // boss, it fires after Delety(5), which leaves time for their walks: 2 out, 1 eating, 2
        // back.
        if (!isBoos && !isXiaoChouGirl && !isYanjingBoy)
        {

            StartCoroutine(Delety(2, () =>
            {
                CloseObj("Player");
                OpenObj("PlayerGui");
                GameOver("没人来吃");
                CloseObj("Hot");
            }));
        }
        else if (!isBoos)
        {
            StartCoroutine(Delety(5, () =>
            {
                CloseObj("Player");
                OpenObj("PlayerGui");
                GameOver("该来的没来");
            }));
        }

    }
}
