/*
 * Starts a 16-second rotation of S on Start. If the game is still running when it finishes, input
 * locks, XueEffect closes and GameOver is called.
 */
using DG.Tweening;
using UnityEngine;

public class Zhong : BaseProp
{
    public ParticleSystem par;

    protected override void Start()
    {
        Move();
    }

    void Move()
    {        
        // FastBeyond360 makes DOTween turn a full -360 degrees. Without it, the target would equal
        // the start angle and no rotation would show.
        GetObj("S").transform.DORotate(new Vector3(0, 0, -360), 16, RotateMode.FastBeyond360).OnComplete(() =>
        {
            if (UIGameManager.Instance.isGameStart)
            {
                UIGameManager.Instance.isGameStart = false;
                CloseObj("XueEffect");
                GameOver("雪停了");
            }
        });
        // At 13 seconds, 3 seconds before the rotation ends, the particle start size becomes 0.2.
        // Writing through the MainModule copy still updates the particle system.
        StartCoroutine(Delety(13, () => {
            ParticleSystem.MainModule main = par.main;
            main.startSize = 0.2f;
        }));
    }
}
