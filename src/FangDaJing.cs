/*
 * Drives a tutorial level. Start rewrites currentLevel from 25 to 1, disables both arrow buttons
 * and hooks OnRight and OnLeft onto them; it does none of this for any other level. Action moves
 * this prop into ItemPack, advances the tutorial and enables the right button. ShowFangDaJing, run
 * through ConstainIdOver with 101, swaps the Boss and Player sprites, reopens input and enables
 * the left button. OnLeft also makes DoorClose clickable through OpenImageRaycast, so the controls
 * unlock one step at a time in tutorial order.
 */
using DG.Tweening;
using UnityEngine;

public class FangDaJing : BaseProp
{
    protected override void Start()
    {
        base.Start();
        if (UIGameManager.Instance.currentLevel == 25)
        {
            UIGameManager.Instance.currentLevel = 1;
            UIGameManager.Instance.leftBtn.GetComponent<UnityEngine.UI.Button>().interactable = false;
            UIGameManager.Instance.rightBtn.GetComponent<UnityEngine.UI.Button>().interactable = false;
            UIGameManager.Instance.rightBtn.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(OnRight);
            UIGameManager.Instance.leftBtn.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(OnLeft);
        }
    }

    /// <summary>
    /// The listeners are removed unconditionally, even when Start did not add them because
    /// currentLevel was not 25.
    /// </summary>
    void OnDestroy()
    {
        UIGameManager.Instance.rightBtn.GetComponent<UnityEngine.UI.Button>().onClick.RemoveListener(OnRight);
        UIGameManager.Instance.leftBtn.GetComponent<UnityEngine.UI.Button>().onClick.RemoveListener(OnLeft);
    }


    public override void PlayAction()
    {
        base.PlayAction();
        ConstainIdOver(101, ShowFangDaJing);
    }

    void ShowFangDaJing()
    {
        //停止操作
        if (Tutorial.Instance != null)
        {
            Tutorial.Instance.StopMove();
        }
        OpenObj("FangDaJing2");
        CloseObj("Light");
        OpenObj("Light2");
        // Delety(1) keeps FangDaJing2 and Light2 on screen before the sprite swap; isGameStart is
        // set back to true only inside this callback.
        StartCoroutine(Delety(1, () => {
            CloseObj("Boss");
            OpenObj("BossFire");
            CloseObj("Player");
            OpenObj("PlayerWin");
             UIGameManager.Instance.isGameStart = true;


            if (Tutorial.Instance != null)
            {
                UIGameManager.Instance.leftBtn.GetComponent<UnityEngine.UI.Button>().interactable = true;
                Tutorial.Instance.Next();
            }
        }));       
    }

      
    public void Action()
    {
        if (!UIGameManager.Instance.isGameStart)
        {
            return;
        }
        ItemPack.Instance.PutIn(GetComponent<Prop>());

        // Requires Tutorial.Instance to be non-null, unlike ShowFangDaJing, which checks for it.
        Tutorial.Instance.Next();
        UIGameManager.Instance.rightBtn.GetComponent<UnityEngine.UI.Button>().interactable = true;
        gameObject.SetActive(false);
    }

    void OnRight()
    {
        Tutorial.Instance.HideStep();

        StartCoroutine(Delety(0.3f,()=> {
            Tutorial.Instance.Next();
        }));
    }

    void OnLeft()
    {
        Tutorial.Instance.HideStep();

        OpenImageRaycast(GetObj("DoorClose"));

        StartCoroutine(Delety(0.3f, () => {
            Tutorial.Instance.Next();
        }));
    }



}
