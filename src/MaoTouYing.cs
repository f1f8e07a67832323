/*
 * On a click during play, the outcome depends on whether BossYanJingAndShanAndSaoBa is active. If
 * it is, its Animator is enabled, and one second later Player becomes PlayerWin and input resumes.
 * Otherwise MaoTouYIngNo and PlayerGui are shown and GameOver is called.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class MaoTouYing : BaseProp {
    public void Action() {
        if (!Singleton<UIGameManager>.Instance.isGameStart) {
            return;
        }
        if (GetObj("BossYanJingAndShanAndSaoBa").activeSelf) {
            Singleton<UIGameManager>.Instance.isGameStart = false;
            GetComponent<Image>().enabled = false;
            OpenObj("MaoTouYIngYes");
            GetObj("BossYanJingAndShanAndSaoBa").GetComponent<Animator>().enabled = true;
            StartCoroutine(Delety(1f,() => {
                CloseObj("Player");
                OpenObj("PlayerWin");
                CloseObj("MaoTouYIng");
                Singleton<UIGameManager>.Instance.isGameStart = true;
            }));
        }else {
            // This branch never sets isGameStart back to true, so input stays locked.
            Singleton<UIGameManager>.Instance.isGameStart = false;
            OpenObj("MaoTouYIngNo");
            CloseObj("Player");
            OpenObj("PlayerGui");
            CloseObj("MaoTouYIng");
            GameOver("猫头鹰拒绝");
        }
    }
}
