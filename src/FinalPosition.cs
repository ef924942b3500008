/*
 * Marker whose first instance found in the scene is where FlyingMoney sends its clones.
 */
using UnityEngine;

public class FinalPosition : MonoBehaviour {
}
