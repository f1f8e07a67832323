using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// The items the player holds, shown in the slots in order. An item is used by dragging it out of its
/// slot and dropping it on a prop (BaseProp takes the drop); while the drag lasts it is the item in hand.
/// </summary>
public class ItemPack : Singleton<ItemPack>, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    public ItemGrounp itemGrounp;
    public Image[] slots;
    public Item dragItem;
    private List<Item> items = new List<Item>();

    public void PutIn(Prop prop)
    {
        items.Add(itemGrounp.itemGrounp.Find(item => item.id == prop.id));
        Refresh();
    }

    public bool IsContainsItem(int id)
    {
        return items.Exists(item => item.id == id);
    }

    /// <summary>
    /// The item in hand leaves the pack.
    /// </summary>
    public void TakeAway()
    {
        items.Remove(dragItem);
        Refresh();
    }

    /// <summary>
    /// A slot shows its item; an empty slot is hidden, so it cannot be dragged from.
    /// </summary>
    void Refresh()
    {
        for (int i = 0; i < slots.Length; i++)
        {
            slots[i].enabled = i < items.Count;
            if (i < items.Count)
            {
                slots[i].sprite = items[i].sprite;
            }
        }
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        int index = Array.IndexOf(slots, eventData.pointerEnter.GetComponent<Image>());
        dragItem = index < 0 ? null : items[index];
    }

    /// <summary>
    /// The item in hand follows the pointer on screen; nothing to keep here.
    /// </summary>
    public void OnDrag(PointerEventData eventData)
    {
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        dragItem = null;
    }
}
