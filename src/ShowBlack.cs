using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using UniRx;

public class ShowBlack : BaseProp {

    /// <summary>
    /// Listeners are added on Start and removed when this prop is destroyed, as the buttons are
    /// shared with the levels that follow.
    /// </summary>
    protected override void Start()
    {
        base.Start();
        Singleton<UIGameManager>.Instance.rightBtn.GetComponent<Button>().onClick.AddListener(OnRightBtn);
        Singleton<UIGameManager>.Instance.leftBtn.GetComponent<Button>().onClick.AddListener(OnLeftBtn);
    }
    void OnDestroy()
    {
        Singleton<UIGameManager>.Instance.rightBtn.GetComponent<Button>().onClick.RemoveListener(OnRightBtn);
        Singleton<UIGameManager>.Instance.leftBtn.GetComponent<Button>().onClick.RemoveListener(OnLeftBtn);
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
