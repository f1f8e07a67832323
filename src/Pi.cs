/*
 * A click fades this image out over 1 second, then swaps Player for PlayerGui and calls GameOver.
 * When ConstainIdOnce matches 145, ShowGuan instead moves this prop into ItemPack and deactivates
 * its GameObject.
 */
using DG.Tweening;
using UnityEngine;

public class Pi : BaseProp
{
    public void Action()
    {
        if (!UIGameManager.Instance.isGameStart)
        {
            return;
        }
        UIGameManager.Instance.isGameStart = false;
        //fang pi

        GetComponent<UnityEngine.UI.Image>().DOFade(0, 1).OnComplete(() =>
        {
            CloseObj("Player");
            OpenObj("PlayerGui");
            GameOver("屁散了");
        });
       
    }

    public override void PlayAction()
    {
        base.PlayAction();
        ConstainIdOnce(145, ShowGuan);
    }

    void ShowGuan()
    {
        ItemPack.Instance.PutIn(GetComponent<Prop>());
        gameObject.SetActive(false);
    }

}
