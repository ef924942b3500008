using UnityEngine;

/// <summary>
/// Marker inside a level prefab: its transform is the bus start pose (CarParkGameRule reads it).
/// </summary>
public class SetCarPositionNode : MonoBehaviour
{
}
