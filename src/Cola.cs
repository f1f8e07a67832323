/*
 * Handles a click on the cola. When YanJingBoyTake is showing, it plays a move-and-shake sequence
 * that leaves YanJingBoy and ColaPao on screen. Otherwise it plays the Cola1 animation and ends
 * the level through GameOver. isGameStart gates clicks, and the success path sets it back to true
 * only when its sequence finishes.
 */
using DG.Tweening;
using UnityEngine;

public class Cola : BaseProp
{
    public void Action()
    {
        if (!UIGameManager.Instance.isGameStart)
        {
            return;
        }
        if (GetObj("YanJingBoyTake").activeSelf)
        {
            UIGameManager.Instance.isGameStart = false;
            //眼镜男点击
            //显示眼镜男点击

            GetObj("YanJingBoyTake").transform.DOMove(GetObj("YanJingBoyTake2").transform.position, 1).OnComplete(() => {
                // Runs in the OnComplete of a 1-second DOMove from YanJingBoyTake to
                // YanJingBoyTake2's position, so the cola image stays visible for the whole move.
                GetObj("Cola").GetComponent<UnityEngine.UI.Image>().enabled = false;
                CloseObj("YanJingBoyTake");
                OpenObj("YanJingBoyTake2");

                // The shake lasts 2 seconds with strength 30 on x and zero on y and z, so it moves
                // only sideways. isGameStart becomes true again only inside this nested callback.
                GetObj("YanJingBoyTake2").transform.DOShakePosition(2, new Vector3(30, 0, 0)).OnComplete(() =>
                {
                    CloseObj("YanJingBoyTake2");
                    OpenObj("YanJingBoy");
                    OpenObj("ColaPao");
                    //隐藏可乐
                    CloseObj("Cola");
                UIGameManager.Instance.isGameStart = true;
                });
            });
        }
        else
        {
            // In this fail branch input stays locked through the 3-second cola animation until
            // GameOver.
            UIGameManager.Instance.isGameStart = false;
            CloseObj("Player");
            OpenObj("PlayerRun2");
            GetObj("Cola1").GetComponent<Animator>().enabled = true;
            //播放1个动画

            StartCoroutine(Delety(3, () => {
            CloseObj("Cola");
            CloseObj("PlayerRun2");

            OpenObj("PlayerYa");
            GameOver("被可乐砸");
            }));
        }
    }
}
