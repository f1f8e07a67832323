using System;
using System.Collections;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// A thing in the level that the player taps or drops items on. Subclasses react to the item in hand
/// through the ConstainId helpers and reach the level's objects by name.
/// </summary>
public class BaseProp : MonoBehaviour, IDropHandler
{
    protected virtual void Start()
    {
    }

    public virtual void PlayAction()
    {
    }

    public void OnDrop(PointerEventData eventData)
    {
        PlayAction();
    }

    /// <summary>
    /// The item with this id is used up: it leaves the pack, then the action runs.
    /// </summary>
    protected void ConstainIdOnce(int id, Action action)
    {
        if (IsInHand(id))
        {
            TakeAway();
            action();
        }
    }

    /// <summary>
    /// As ConstainIdOnce, with input locked first; the action ends the level or unlocks input itself.
    /// </summary>
    protected void ConstainIdOver(int id, Action action)
    {
        if (IsInHand(id))
        {
            UIGameManager.Instance.isGameStart = false;
            TakeAway();
            action();
        }
    }

    /// <summary>
    /// The item stays in the pack; the action calls TakeAway where it uses it up.
    /// </summary>
    protected void ConstainIdRepeat(int id, Action action)
    {
        if (IsInHand(id))
        {
            action();
        }
    }

    bool IsInHand(int id)
    {
        return ItemPack.Instance.dragItem != null && ItemPack.Instance.dragItem.id == id;
    }

    protected void TakeAway()
    {
        ItemPack.Instance.TakeAway();
    }

    /// <summary>
    /// The object of that name in the level being played, active or not; null when there is none.
    /// </summary>
    public GameObject GetObj(string name)
    {
        return UIGameManager.Instance.scene.GetComponentsInChildren<Transform>(true)
            .Select(t => t.gameObject).FirstOrDefault(obj => obj.name == name);
    }

    public void OpenObj(string name)
    {
        GetObj(name).SetActive(true);
    }

    public void CloseObj(string name)
    {
        GetObj(name).SetActive(false);
    }

    public void OpenImageRaycast(GameObject obj)
    {
        obj.GetComponent<Image>().raycastTarget = true;
    }

    public void CloseImageRaycast(GameObject obj)
    {
        obj.GetComponent<Image>().raycastTarget = false;
    }

    protected IEnumerator Delety(float time, Action action)
    {
        yield return new WaitForSeconds(time);
        action();
    }

    protected void GameOver(string reason = null)
    {
        UIGameManager.Instance.GameOver(reason);
    }

    protected void GameCompelete(string name)
    {
        UIGameManager.Instance.GameCompelete(name);
    }
}
