/*
 * On a click during play, stops this image taking raycasts, shows Shan and fades it to full alpha
 * over one second. It then makes Shan clickable and passes CloundGood to CloseImageRaycast.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class Clound : BaseProp {

    public void Action()
    {
        if (!Singleton<UIGameManager>.Instance.isGameStart)
        {
            return;
        }
        GetComponent<Image>().raycastTarget = false;
        OpenObj("Shan");
        GetObj("Shan").GetComponent<Image>().DOFade(1, 1).OnComplete(() => {
            GetObj("Shan").GetComponent<Image>().raycastTarget = true;
            CloseImageRaycast(GetObj("CloundGood"));
        });
    }
}
