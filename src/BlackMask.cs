/*
 * Each frame, shrinks the material's _Radius from 1000 toward 236 at 1146 units per second (764 ×
 * 1.5).
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class BlackMask : MonoBehaviour
{
    Material mater;
    float radius = 1000;
    // Start is called before the first frame update
    void Start()
    {
        mater = GetComponent<Image>().material;
        StartCoroutine(Delety());
    }

    IEnumerator Delety() {
        // The loop stops once radius falls below 236, so the last value set can be a little under
        // it. For example, (1000 − 236) / 1146 ≈ 0.67 seconds.
        while (radius>=236) {
            yield return 0;
            radius -= 764*Time.deltaTime*1.5f;
            mater.SetFloat("_Radius",radius);
        }
    }
}
