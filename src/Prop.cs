using UnityEngine;

/// <summary>
/// The item that a scene object gives when it is picked up.
/// </summary>
public class Prop : MonoBehaviour
{
    public int id;
}
