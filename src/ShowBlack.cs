using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using UniRx;

public class ShowBlack : BaseProp {

    /// <summary>
    /// Listeners are added on every Start and never removed, so each instance adds one more handler
    /// to the shared buttons.
    /// </summary>
    protected override void Start()
    {
        base.Start();
        Singleton<UIGameManager>.Instance.rightBtn.GetComponent<Button>().onClick.AddListener(OnRightBtn);
        Singleton<UIGameManager>.Instance.leftBtn.GetComponent<Button>().onClick.AddListener(OnLeftBtn);
    }
    public void OnRightBtn() {
        if (GetObj("ChuanLian").activeSelf) {
            OpenObj("Black");
        }
    }

    /// <summary>
    /// Hides Black 0.2 s after the left button; the black effect only turns on after the right
    /// button with the curtain drawn.
    /// </summary>
    public void OnLeftBtn()
    {
        if (GetObj("Black").activeSelf) {
            StartCoroutine(Delety(0.2f, () => {
                CloseObj("Black");
            }));
        }
    }
}
