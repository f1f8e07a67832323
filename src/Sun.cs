/*
 * Clicking the sun puts its Prop into the ItemPack and swaps whichever player pose is showing for
 * its sun version. PlayAction passes id 165 and ShowSun to ConstainIdOnce. ShowSun locks input and
 * shows the sun and Light4. It then picks one of three endings in order: the boss closes the
 * curtain, drinks water, or falls asleep.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class Sun : BaseProp {

    public void Action()
    {
        if (!Singleton<UIGameManager>.Instance.isGameStart)
        {
            return;
        }
        Singleton<ItemPack>.Instance.PutIn(GetComponent<Prop>());
        // If neither Player nor PlayerHei is active, the prop still goes into the pack, but this
        // object stays visible.
        if (GetObj("Player").activeSelf)
        {
            OpenObj("PlayerJi");
            CloseObj("Player");
            gameObject.SetActive(false);
        }
        else if (GetObj("PlayerHei").activeSelf)
        {
            OpenObj("PlayerJiAndHei");
            CloseObj("PlayerHei");
            gameObject.SetActive(false);
        }
    }

    public override void PlayAction() {
        base.PlayAction();
        ConstainIdOnce(165, ShowSun);
    }

    void ShowSun() {
        Singleton<UIGameManager>.Instance.isGameStart = false;
        GetComponent<Image>().enabled = false;
        OpenObj("Sun");
        OpenObj("Light4");
        CloseObj("Light3");
        // The curtain check comes before the water cup check, so the curtain wins when both
        // objects are active.
        if (GetObj("ChuanLianOff").activeSelf) {
            CloseObj("BossHan");
            OpenObj("BossWalk");
            // The boss walks to BossWalkEnd and back to Boss's position, two seconds each way,
            // before GameOver.
            GetObj("BossWalk").transform.DOMove(GetObj("BossWalkEnd").transform.position, 2).OnComplete(() => {
                CloseObj("ChuanLianOff");
                OpenObj("ChuanLian");
                CloseObj("Light4");
                // Resets the rotation before the return walk.
                GetObj("BossWalk").transform.rotation = Quaternion.Euler(0, 0, 0);
                GetObj("BossWalk").transform.DOMove(GetObj("Boss").transform.position, 2).OnComplete(() => {
                    CloseObj("BossWalk");
                    OpenObj("Boss");
                    GameOver("拉窗帘啊");
                });
            });
        }else if (GetObj("ShuiBei").activeSelf) {
            CloseObj("ShuiBei");
            CloseObj("BossHan");
            OpenObj("BossHe");
            // Like the curtain ending, this leaves isGameStart false.
            GameOver("喝水解渴");
        }else {
            CloseObj("BossHan");
            OpenObj("BossHanDa");
            // Only this sleep ending sets isGameStart back to true, one second after BossHanDa
            // appears.
            StartCoroutine(Delety(1f, () => {
                CloseObj("BossHanDa");
                OpenObj("BossSleep2");
                OpenObj("BossSleep1");
                CloseObj("Player");
                OpenObj("PlayerWin");
                Singleton<UIGameManager>.Instance.isGameStart = true;
            }));
        }
    }
}
