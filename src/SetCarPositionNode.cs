using UnityEngine;

// Marker inside a level prefab: its transform is the bus start pose (CarParkGameRule reads it).
public class SetCarPositionNode : MonoBehaviour
{
}
