/*
 * Each ShowWaiMai run, triggered through ConstainIdOnce with 135, checks Three, Two and One in
 * that order. It moves the first active one into ItemPack and shows the next smaller stage.
 */
using DG.Tweening;
using UnityEngine;

public class WaiMai : BaseProp
{
    public override void PlayAction()
    {
        base.PlayAction();
        ConstainIdOnce(135,ShowWaiMai);
    }

    void ShowWaiMai()
    {
        if(GetObj("Three").activeSelf)
        {
            ItemPack.Instance.PutIn(GetObj("Three").GetComponent<Prop>());
            CloseObj("Three");
            OpenObj("Two");
        }
        else if(GetObj("Two").activeSelf)
        {
            ItemPack.Instance.PutIn(GetObj("Two").GetComponent<Prop>());
            CloseObj("Two");
            OpenObj("One");
        }
        else if (GetObj("One").activeSelf)
        {
            ItemPack.Instance.PutIn(GetObj("One").GetComponent<Prop>());
            // Taking the last item closes the whole WaiMai object instead of opening another
            // stage.
            CloseObj("WaiMai");        
        }
    }
}
