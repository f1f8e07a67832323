/*
 * A click locks input and shows RenZhe and Bu. After Delety(0.5f), it swaps RenZhe for RenZhe2 and
 * tweens it to RenZhe2End over 1 second.
 */
using DG.Tweening;
using UnityEngine;

public class Wall : BaseProp
{ 
    public void Action()
    {
        if (!UIGameManager.Instance.isGameStart)
        {
            return;
        }
        UIGameManager.Instance.isGameStart = false;
        OpenObj("RenZhe");
        OpenObj("Bu");

        StartCoroutine(Delety(0.5f,()=> {
            CloseObj("RenZhe");
            OpenObj("RenZhe2");
            GetObj("RenZhe2").transform.DOMove(GetObj("RenZhe2End").transform.position, 1).OnComplete(
            () => {
                UIGameManager.Instance.isGameStart = true;
                CloseObj("RenZhe2");
                // Deactivating the wall itself after the tween means it cannot be clicked a second
                // time.
                gameObject.SetActive(false);
            });
        }));
    }
}
