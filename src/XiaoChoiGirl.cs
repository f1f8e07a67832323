/*
 * PlayAction registers the girl's reactions to ids. Ids 148 and 150 go to ConstainIdOver with
 * rejection scenes that end in GameOver. Ids 149, 120 and 121 go to ConstainIdOnce with ShowJiaYa,
 * ShowQingShu and ShowQingShuAndKouHong. Each Show method clears isGameStart, swaps Player for
 * PlayerSong, runs timed steps through Delety or Delety2, then brings Player back and sets
 * isGameStart to true. Action is the click path: it packs this Prop, hides the image and moves
 * BianFu to BianFuEnd over two seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class XiaoChoiGirl : BaseProp {

    public override void PlayAction()
    {
        base.PlayAction();

        // Ids 148 and 150 differ only in the shown object, Apple3 or KuLou3. Neither lambda
        // touches isGameStart before GameOver.
        ConstainIdOver(148, () => {            
            CloseObj("Player");
            OpenObj("PlayerSong");
            OpenObj("Apple3");
            OpenObj("No");
            GameOver("被女同事拒收");
        });

        ConstainIdOver(150, () => {
            CloseObj("Player");
            OpenObj("PlayerSong");
            OpenObj("KuLou3");
            OpenObj("No");
            GameOver("被女同事拒收");
        });

        ConstainIdOnce(149, ShowJiaYa);
        ConstainIdOnce(120, ShowQingShu);
        ConstainIdOnce(121, ShowQingShuAndKouHong);
    }

    void ShowJiaYa() {
        Singleton<UIGameManager>.Instance.isGameStart = false;
        CloseObj("Player");
        OpenObj("PlayerSong");
        OpenObj("JiaYa3");
        OpenObj("Xiu");
        // Shakes the scene for 1.5 seconds, 100 units on x, with 10 vibrations and randomness 90,
        // without snapping, fading out. It runs alongside Delety2.
        Singleton<UIGameManager>.Instance.scene.transform.DOShakePosition(1.5f, new Vector3(100, 0), 10, 90, false, true);
        StartCoroutine(Delety2());
    }

    /// <summary>
    /// Flashes Black twice: wait 0.5 s, on for 0.2 s, wait 0.5 s, on for 0.2 s. The restore
    /// therefore happens 1.4 seconds in, just before the 1.5 second shake ends.
    /// </summary>
    IEnumerator Delety2()
    {
        yield return new WaitForSeconds(0.5f);
        OpenObj("Black");
        yield return new WaitForSeconds(0.2f);
        CloseObj("Black");
        yield return new WaitForSeconds(0.5f);
        OpenObj("Black");
        yield return new WaitForSeconds(0.2f);
        CloseObj("Black");

        CloseObj("Xiu");
        OpenObj("XiaoChouGirlQuan");
        CloseObj("PlayerSong");
        OpenObj("Player");
        Singleton<UIGameManager>.Instance.isGameStart = true;
    }

    public void Action() {
        if(!Singleton<UIGameManager>.Instance.isGameStart) {
            return;
        }
        Singleton<ItemPack>.Instance.PutIn(GetComponent<Prop>());
        // Unlike the Show methods, this does not lock input, so play goes on while BianFu moves.
        GetComponent<Image>().enabled = false;
        OpenObj("BianFu");
        GetObj("BianFu").transform.DOLocalMove(GetObj("BianFuEnd").transform.localPosition, 2);
    }

    void ShowQingShu() {
        Singleton<UIGameManager>.Instance.isGameStart = false;
        CloseObj("Player");
        OpenObj("PlayerSong");
        OpenObj("QingShu2");
        // The nested delays put the girl and HeartBad at 0.5 s, start the animator at 1.0 s and
        // restore the player at 2.5 s.
        StartCoroutine(Delety(0.5f, () => {
            CloseObj("QingShu2");
            GetComponent<Image>().enabled = false;
            OpenObj("XiaoChouGirlShen");
            OpenObj("HeartBad");
            StartCoroutine(Delety(0.5f, () => {
                GetObj("HeartBad").GetComponent<Animator>().enabled = true;
                StartCoroutine(Delety(1.5f, () => {
                    CloseObj("PlayerSong");
                    CloseObj("HeartBad");
                    OpenObj("Player");
                    OpenObj("HeartBad2");
                    Singleton<UIGameManager>.Instance.isGameStart = true;
                }));
            }));
        }));
    }

    /// <summary>
    /// Follows the same 0.5, 1.0 and 2.5 second timeline as ShowQingShu, using HeartGood and
    /// HeartGood2 instead of the bad hearts.
    /// </summary>
    void ShowQingShuAndKouHong()
    {
        Singleton<UIGameManager>.Instance.isGameStart = false;
        CloseObj("Player");
        OpenObj("PlayerSong");
        OpenObj("QingShu2");
        StartCoroutine(Delety(0.5f, () => {
            CloseObj("QingShu2");
            GetComponent<Image>().enabled = false;
            OpenObj("XiaoChouGirlShen");
            OpenObj("HeartGood");
            StartCoroutine(Delety(0.5f, () => {
                GetObj("HeartGood").GetComponent<Animator>().enabled = true;
                StartCoroutine(Delety(1.5f, () => {
                    CloseObj("PlayerSong");
                    CloseObj("HeartGood");
                    OpenObj("Player");
                    OpenObj("HeartGood2");
                    Singleton<UIGameManager>.Instance.isGameStart = true;
                }));
            }));
        }));
    }	
}
