/*
 * Plays an ending after a 2-second wait once the object is enabled. Three characters switch to
 * running versions and run to the x of XiaoHuangRunEnd, the teacher follows, and then OnBackBtn is
 * called. Objects are found by name in the gameObjects array.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using DG.Tweening;

public class Over : MonoBehaviour
{
    public GameObject[] gameObjects;
    void OnEnable()
    {
        StartCoroutine(Delety());
    }

    IEnumerator Delety()
    {
        // Timing is staggered: MuscleMen takes 2 s, WeakMen 2.5 s and XiaoHuang 3 s. The teacher
        // starts only after XiaoHuang arrives and runs 3 s more, so OnBackBtn fires about 2 + 3 +
        // 3 = 8 seconds after enable.
        yield return new WaitForSeconds(2);
        CloseObj("XiaoHuang");
        CloseObj("WeakMen");
        CloseObj("MuscleMen");
        OpenObj("XiaoHuangRun");
        OpenObj("WeakMenRun");
        OpenObj("MuscleMenRun");
        GetObj("XiaoHuangRun").transform.DOMoveX(GetObj("XiaoHuangRunEnd").transform.position.x, 3).SetEase(Ease.Linear).OnComplete(delegate ()
        {
            CloseObj("XiaoHuangRun");
            CloseObj("Teacher");
            OpenObj("TeacherRun");
            GetObj("TeacherRun").transform.DOMoveX(GetObj("XiaoHuangRunEnd").transform.position.x, 3).SetEase(Ease.Linear).OnComplete(delegate ()
            { 
                UIGameManager.Instance.OnBackBtn();
            });
        });
        GetObj("WeakMenRun").transform.DOMoveX(GetObj("XiaoHuangRunEnd").transform.position.x, 2.5f).SetEase(Ease.Linear).OnComplete(delegate()
        {
            CloseObj("WeakMenRun");
        });
        GetObj("MuscleMenRun").transform.DOMoveX(GetObj("XiaoHuangRunEnd").transform.position.x, 2f).SetEase(Ease.Linear).OnComplete(delegate ()
        {
            CloseObj("MuscleMenRun");
        });
    }

    /// <summary>
    /// Linear search that returns the first entry whose name matches exactly, skipping null slots.
    /// It returns null when nothing matches, so names passed to CloseObj and OpenObj must be
    /// present in gameObjects.
    /// </summary>
    public GameObject GetObj(string name)
    {
        foreach(GameObject obj in gameObjects)
        {
            if (obj != null && obj.name == name)
            {
                return obj;
            }
        }
        return null;
    }

    public void CloseObj(string name)
    {
        GetObj(name).SetActive(false);
    }

    public void OpenObj(string name)
    {
        GetObj(name).SetActive(true);
    }
}
