using UnityEngine;

/// <summary>
/// The game's achievements; the scene only holds one.
/// </summary>
public class AchievementGrounp : ScriptableObject
{
}
