/*
 * Turns the object from mouse drags read in OnGUI, yaw from X and pitch from Y kept within
 * MinY..MaxY, and resizes it with the scroll wheel.
 */
using UnityEngine;

public class CameraRotation : MonoBehaviour
{

    public float X, Y, Speed = 0.2f;


    public float MaxY = 60, MinY = -10;
    void Start()
    {
        transform.rotation = Quaternion.Euler(0, X, 0) * Quaternion.Euler(Y, 0, 0);
    }

    void Update()
    {

    }

    void OnGUI()
    {
        if (Event.current.type == EventType.MouseDrag)
        {
            // Adding 360 before % keeps X in 0..360 when a step goes negative, e.g. X 1 with a
            // step of -3 gives 358.
            X = (X + Speed * Event.current.delta.x + 360) % 360;
            Y = Mathf.Clamp(Y + Speed * Event.current.delta.y, MinY, MaxY);
        }
        if (Event.current.type == EventType.ScrollWheel)
        {
            // Each scroll unit changes scale by a factor of 0.99 to the power -delta.y, so delta.y
            // 1 grows it about 1%.
            transform.localScale *= Mathf.Pow(.99f, -Event.current.delta.y);
        }
        transform.rotation = Quaternion.Euler(0, X, 0) * Quaternion.Euler(Y, 0, 0);
    }
}
