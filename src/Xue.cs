/*
 * Counts right-button clicks made while ChuanLianOn is active and steps through gameObjects one
 * element at a time, hiding the previous one. The third counted click shows the last element,
 * hides the player and opens PlayerWin. These clicks are not gated by isGameStart.
 */
using UnityEngine;
using UnityEngine.UI;

public class Xue : BaseProp
{
    public GameObject[] gameObjects;
    int num;

    protected override void Start()
    {
        base.Start();
        UIGameManager.Instance.rightBtn.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(OnRight);
    }

    void OnDestroy()
    {
        UIGameManager.Instance.rightBtn.GetComponent<UnityEngine.UI.Button>().onClick.RemoveListener(OnRight);
    }

    void OnRight()
    {
        if (GetObj("ChuanLianOn").activeSelf)
        {
            num++;
            // gameObjects needs at least three elements. From the fourth counted click on, num
            // keeps rising but no case matches, so nothing changes.
            switch (num)
            {
                case 1:
                    gameObjects[0].SetActive(true);
                    break;
                case 2:
                    gameObjects[0].SetActive(false);
                    gameObjects[1].SetActive(true);
                    break;
                case 3:
                    gameObjects[1].SetActive(false);
                    gameObjects[2].SetActive(true);
                    UIGameManager.Instance.HidePlayer();
                    OpenObj("PlayerWin");
                    break;
            }
        }
    }
}
