/*
 * Tap response for this prop: when isGameStart is set, it clears it, hides the player with
 * HidePlayer, shows PlayerShen, and after one Delety 0.5f step swaps in Dian and calls GameOver.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// 饮水机
/// </summary>
public class YinShuiJi : BaseProp
{
    public void Action()
    {
        if (!UIGameManager.Instance.isGameStart)
        {
            return;
        }
        UIGameManager.Instance.isGameStart = false;
        UIGameManager.Instance.HidePlayer();
        OpenObj("PlayerShen");
        StartCoroutine(Delety(0.5f, delegate ()
        {
            CloseObj("PlayerShen");
            OpenObj("Dian");
            GameOver("漏电的手机");
        }));
    }
}
