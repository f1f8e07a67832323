using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Every item of the game.
/// </summary>
public class ItemGrounp : ScriptableObject
{
    public List<Item> itemGrounp;
}

[Serializable]
public class Item
{
    public int id;
    public string itemName;
    public Sprite sprite;
}
