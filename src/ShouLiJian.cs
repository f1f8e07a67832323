/*
 * On Start, plays the FeiBiao effect, locks input and hides ShiZiJia. After Delety(0.8f), it
 * tweens Hair onto HairEnd over 1 second. Input reopens only when that tween completes.
 */
using DG.Tweening;
using UnityEngine;

public class ShouLiJian : BaseProp
{
    protected override void Start()
    {
        base.Start();
        if (SoundManager.Instance != null)
        {
            SoundManager.Instance.PlayEffect(SoundType.FeiBiao);
        }
        TouFa();
    }

    void TouFa()
    {
        UIGameManager.Instance.isGameStart = false;
        CloseObj("ShiZiJia");
        StartCoroutine(Delety(0.8f,()=> {
            GetObj("Hair").transform.DOMove(GetObj("HairEnd").transform.position, 1).OnComplete(() =>
            {
                UIGameManager.Instance.isGameStart = true;
            });
        }));
    }
}
