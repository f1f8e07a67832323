/*
 * Switches background music from the shared arrow buttons: left plays soundTypeLeft and right
 * plays soundTypeRight through SoundManager. Each click does nothing when no SoundManager instance
 * exists.
 */
using UnityEngine;

public class MusicChang : MonoBehaviour
{
    public SoundType soundTypeLeft;
    public SoundType soundTypeRight;

    private void Start()
    {
        UIGameManager.Instance.rightBtn.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(OnRight);
        UIGameManager.Instance.leftBtn.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(OnLeft);
    }

    /// <summary>
    /// Removing the listeners stops UIGameManager's buttons from invoking OnRight and OnLeft after
    /// this component has been destroyed.
    /// </summary>
    private void OnDestroy()
    {
        UIGameManager.Instance.rightBtn.GetComponent<UnityEngine.UI.Button>().onClick.RemoveListener(OnRight);
        UIGameManager.Instance.leftBtn.GetComponent<UnityEngine.UI.Button>().onClick.RemoveListener(OnLeft);
    }

    void OnLeft()
    {
        if (SoundManager.Instance != null)
        {
            SoundManager.Instance.PlayBgm(soundTypeLeft);
        }
    }

    void OnRight()
    {
        if (SoundManager.Instance != null)
        {
            SoundManager.Instance.PlayBgm(soundTypeRight);
        }
    }
}
