/*
 * Runs the gourd props' scenes by toggling named objects with OpenObj and CloseObj and chaining
 * steps through Delety and DOTween callbacks. Action is the tap response and always ends in
 * GameOver. PlayAction registers ShowLanMo under id 114, which branches on this object's own name.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// 葫芦娃
/// </summary>
public class HuLu : BaseProp
{
    public void Action()
    {
        if(!UIGameManager.Instance.isGameStart)
        {
            return;
        }
        UIGameManager.Instance.isGameStart = false;
        CloseObj("Player");
        OpenObj("PlayerShen");
        StartCoroutine(Delety(0.5f, delegate 
        {
            OpenObj("Ma");
            StartCoroutine(Delety(0.5f, delegate ()
            {
                CloseObj("PlayerShen");
                OpenObj("PlayerShenHei");
                GameOver("被葫芦骂");
            }));
        }));
    }

    public override void PlayAction()
    {
        base.PlayAction();
        ConstainIdOnce(114, ShowLanMo);
    }

    void ShowLanMo()
    {
        // The same script serves more than one area. Only the object named exactly YellowHuLuArea
        // takes the winning branch.
        if(gameObject.name == "YellowHuLuArea")
        {
            UIGameManager.Instance.isGameStart = false;
            CloseObj("Player");
            OpenObj("PlayerRun2");
            GetObj("PlayerRun2").transform.DOMove(GetObj("PlayerTu").transform.position, 1).OnComplete(delegate ()
            {
                CloseObj("PlayerRun2");
                OpenObj("PlayerTu");
                StartCoroutine(Delety(0.5f, delegate ()
                {
                    CloseObj("YellowHuLu");
                    OpenObj("BlueHuLu");
                    CloseObj("PlayerTu");
                    OpenObj("Player");
                    UIGameManager.Instance.isGameStart = true;
                    // Turning off raycastTarget stops this Image from receiving pointer hits, so
                    // the area cannot be tapped again after the swap.
                    GetComponent<Image>().raycastTarget = false;
                }));
            });
        }
        else
        {

            UIGameManager.Instance.isGameStart = false;
            CloseObj("Player");
            OpenObj("PlayerRun2");
            GetObj("PlayerRun2").transform.DOMove(GetObj("PlayerTu2").transform.position, 1).OnComplete(delegate ()
            {
                CloseObj("PlayerRun2");
                OpenObj("PlayerTu2");
                StartCoroutine(Delety(0.5f, delegate ()
                {
                    OpenObj("Ma");
                    // Ma stays visible for the longer 1.5f Delety step. After that, HuLuJia's
                    // Image is hidden rather than its object deactivated, and HuLuJiaNo is shown
                    // in its place.
                    StartCoroutine(Delety(1.5f, delegate ()
                    {
                        CloseObj("Ma");
                        CloseObj("PlayerTu2");
                        GetObj("HuLuJia").GetComponent<Image>().enabled = false;
                        CloseObj("YellowHuLu");
                        OpenObj("HuLuJiaNo");
                        OpenObj("PlayerDa");                      
                        GameOver("被葫芦打");
                    }));
                }));
            });
        }
    }
}
