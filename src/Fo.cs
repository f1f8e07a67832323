/*
 * Handles a click on this prop. With BossNoJiaoSha active, it enables this object's Animator and,
 * after Delety(3), reopens input and swaps Player for PlayerWin. In any other state, it hides its
 * image, shows FoNo and ends the level.
 */
using DG.Tweening;
using UnityEngine;

public class Fo : BaseProp
{
    public void Action()
    {
         if (!UIGameManager.Instance.isGameStart)
        {
            return;
        }
        if (GetObj("BossNoJiaoSha").activeSelf)
        {
            UIGameManager.Instance.isGameStart = false;
            GetComponent<Animator>().enabled = true;
            StartCoroutine(Delety(3, () => {
                 UIGameManager.Instance.isGameStart = true;
                CloseObj("Player");
                OpenObj("PlayerWin");
            }));
        }
        else
        {
            UIGameManager.Instance.isGameStart = false;

            GetComponent<UnityEngine.UI.Image>().enabled = false;
            OpenObj("FoNo");
            // An active BossNo selects the GameOver call with a string argument; any other state
            // uses the parameterless call.
            if (GetObj("BossNo").activeSelf)
            {
                GameOver("纯秃而已");
            }
            else
            { 
                GameOver();
            }
        }
    }
}
