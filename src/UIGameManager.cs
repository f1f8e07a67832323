using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// The level being played and its screens: the input lock, the arrows that pan between the level's
/// two screens, and the endings that open the Over or Success panel.
/// </summary>
public class UIGameManager : Singleton<UIGameManager>
{
    public GameObject scene;
    public GameObject leftBtn;
    public GameObject rightBtn;
    public GameObject overPanel;
    public GameObject successPanel;
    public GameObject menu;
    public int currentLevel;
    /// <summary>
    /// The input lock: true from the level's start; props drop taps while it is false.
    /// </summary>
    public bool isGameStart = true;

    protected override void Awake()
    {
        base.Awake();
        rightBtn.GetComponent<Button>().onClick.AddListener(() => ChangeBgPosition(1));
        leftBtn.GetComponent<Button>().onClick.AddListener(() => ChangeBgPosition(0));
    }

    /// <summary>
    /// Pans the level to screen index, one screen width each, and shows only the arrow towards the
    /// other screen.
    /// </summary>
    public void ChangeBgPosition(int index)
    {
        scene.transform.DOLocalMoveX(-index * Screen.width, 0.3f);
        leftBtn.SetActive(index == 1);
        rightBtn.SetActive(index == 0);
    }

    /// <summary>
    /// Hides every pose of the player in the level.
    /// </summary>
    public void HidePlayer()
    {
        foreach (Transform child in scene.GetComponentsInChildren<Transform>(true))
        {
            if (child.name.StartsWith("Player"))
            {
                child.gameObject.SetActive(false);
            }
        }
    }

    public void GameOver(string reason)
    {
        isGameStart = false;
        Record(reason);
        overPanel.SetActive(true);
    }

    public void GameCompelete(string name)
    {
        isGameStart = false;
        Record(name);
        PlayerPrefs.SetInt("Level" + (currentLevel + 1), 1);
        successPanel.SetActive(true);
    }

    /// <summary>
    /// An ending with a name is kept as reached.
    /// </summary>
    void Record(string ending)
    {
        if (!string.IsNullOrEmpty(ending))
        {
            PlayerPrefs.SetInt(ending, 1);
        }
    }

    /// <summary>
    /// Closes the panels, leaves the level and opens the menu.
    /// </summary>
    public void OnBackBtn()
    {
        overPanel.SetActive(false);
        successPanel.SetActive(false);
        Destroy(scene);
        menu.SetActive(true);
    }
}
