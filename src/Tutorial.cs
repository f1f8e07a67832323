/*
 * Shows tutorial step panels one at a time and, on the third step, loops a hand animation toward
 * end1 until StopMove is called. The 1-based step counter num is kept across disables, so
 * re-enabling shows the current step again. Action ends the game once and sets the QBTutorial key
 * in PlayerPrefs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
public class Tutorial : Singleton<Tutorial>
{
    public GameObject[] steps;
    public GameObject hand;
    public Transform end1;
    public Transform end2;
    private Tweener tweener1;
    private Tweener tweener2;
    
    private Vector3 startPos;
    private void Start()
    {
        // Each loop of HandMove resets the hand to this position, so it is captured once at Start.
        startPos = hand.transform.position;
    }
    public void HideStep()
    {
        for (int i = 0; i < steps.Length; i++)
        {
            steps[i].SetActive(false);
        }
    }
    private void OnEnable()
    {
        HideStep();
        // num is 1-based, so step n lives at steps[n - 1].
        steps[num - 1].SetActive(true);
    }
   
    int num = 1;
    public void Next()
    {
        
        steps[num - 1].SetActive(false);
        num++;
        steps[num - 1].SetActive(true);
        if (num==3)
        {
            // Started by name so that StopMove can stop it with the same string.
            StartCoroutine("HandMove", end1);
        }
    }
    public void HidePanel()
    {
        gameObject.SetActive(false);
    }
    public void StopMove()
    {
        // Only the loop stops; a tween already running still completes and hides the hand.
        StopCoroutine("HandMove");
        hand.SetActive(false);
    }
    IEnumerator HandMove(Transform trans)
    {
        while (true)
        {
            hand.transform.position = startPos;
            hand.SetActive(true);
            // The tween waits 0.5s, moves for 1s and then hides the hand; with the 2s wait, the
            // hand stays hidden for 0.5s before the next pass resets it.
            tweener1 = hand.transform.DOMove(trans.position, 1.0f).SetDelay(.5f).OnComplete(() =>
            {
                hand.SetActive(false);

            });
            yield return new WaitForSeconds(2);
        }
    }
    public void Action()
    {
        if (!UIGameManager.Instance.isGameStart)
        {
            return;
        }
        // Clearing the flag first makes any later call return at the check above.
        UIGameManager.Instance.isGameStart = false;

        if (!PlayerPrefs.HasKey("QBTutorial"))
        {
            PlayerPrefs.SetInt("QBTutorial", 1);
        }

        UIGameManager.Instance.GameCompelete("火烧老板");
    }
}
