/*
 * On enable, picks a random entry from game.games, shows its sprite and hides succeed if the list
 * has entries. OnBtn opens the chosen entry's url.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Success : MonoBehaviour
{
    public GameUrlGrounp game;
    GameUrl gameUrl;
    public GameObject succeed;
    public Image image;
    int num;

    void OnEnable()
    {
        // The int overload of Random.Range excludes the maximum, so num runs from 0 to Count - 1.
        num = UnityEngine.Random.Range(0, game.games.Count);
        gameUrl = game.games[num];
        image.sprite = gameUrl.sprite; 
        if (game.games.Count > 0)
        {
            succeed.SetActive(false);
        }
    }

    public void OnBtn()
    {     
        Application.OpenURL(gameUrl.url);
    }
}
