using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The recommended games that the Success panel shows.
/// </summary>
public class GameUrlGrounp : ScriptableObject
{
    public List<GameUrl> games;
}

[Serializable]
public class GameUrl
{
    public Sprite sprite;
    public string url;
}
