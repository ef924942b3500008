// Stand-in for CN Controls (touch controls asset): the d-pad's touch reader; the game only turns it on and off.
using UnityEngine;

namespace CnControls
{
    public class DpadInputHelper : MonoBehaviour
    {
    }
}
