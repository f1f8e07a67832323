/*
 * Two paths. ShowHuangDou runs when ConstainIdOnce matches 144: it hides this image, shows
 * YanJingBoyXiu and Pi, plays FangPi and tweens Pi to PiEnd, keeping input locked until Pi lands.
 * Action swaps YanJingBoy for a variant chosen by whichever player sprite is active.
 */
using DG.Tweening;
using UnityEngine;

public class YanJingBoy : BaseProp
{
    public override void PlayAction()
    {
        base.PlayAction();
        ConstainIdOnce(144, ShowHuangDou);
    }

    void ShowHuangDou()
    {
        //放屁
        UIGameManager.Instance.isGameStart = false;
        GetComponent<UnityEngine.UI.Image>().enabled = false;
        OpenObj("YanJingBoyXiu");
        OpenObj("Pi");

        if (SoundManager.Instance != null)
        {
            SoundManager.Instance.PlayEffect(SoundType.FangPi);
        }
        GetObj("Pi").transform.DOMove(GetObj("PiEnd").transform.position,1).OnComplete(()=> {
            UIGameManager.Instance.isGameStart = true;
        });
    }

    public void Action()
    {
        if (!UIGameManager.Instance.isGameStart)
        {
            return;
        }
        // The checks run in order, so the first active sprite decides the result; Player and
        // PlayerJi both lead to YanJingBoyJi.
        if (GetObj("Player").activeSelf)
        {
            CloseObj("YanJingBoy");
            OpenObj("YanJingBoyJi");
        }
        else if (GetObj("PlayerHei").activeSelf)
        {
            CloseObj("YanJingBoy");
            OpenObj("YanJingBoyZhong");
        }
        else if (GetObj("PlayerJi").activeSelf)
        {
            CloseObj("YanJingBoy");
            OpenObj("YanJingBoyJi");
        }
        else if(GetObj("PlayerJiAndHei").activeSelf)
        {
            CloseObj("YanJingBoy");
            OpenObj("YanJingBoyXiong");
        }
        else
        {
            UIGameManager.Instance.isGameStart = true;
        }
    }
}
