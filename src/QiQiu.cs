/*
 * When ConstainIdOnce matches 122, this hides its own image and shows QiQiuBad, playing BaoZha if
 * a SoundManager exists. After Delety(0.5f), it replaces QiQiuBad with QingShu.
 */
using UnityEngine;

public class QiQiu : BaseProp
{
    public override void PlayAction()
    {
        base.PlayAction();
        ConstainIdOnce(122, ShowQingShu);
    }

    void ShowQingShu()
    {
        GetComponent<UnityEngine.UI.Image>().enabled = false;
        OpenObj("QiQiuBad");

        if (SoundManager.Instance != null)
        {
            SoundManager.Instance.PlayEffect(SoundType.BaoZha);
        }
        StartCoroutine(Delety(0.5f, () =>
        {
            CloseObj("QiQiuBad");
            OpenObj("QingShu");

        }));
    }


  
}
