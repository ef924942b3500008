/*
 * Spins the object around the world up axis at degreesPerSecond. The rotation is rebuilt from the
 * y angle alone each frame, so any x or z tilt is dropped.
 */
using UnityEngine;

public class RotateMeat : MonoBehaviour
{
    public float rotationDegreesPerSecond = 45f;//默认协程时间
    public float rotationDegreesAmount = 90f;   //幅度
    private float totalRotation;
    public float degreesPerSecond = 60F;        //转速

    void Start ()
    {
        
    }
	
	// Update is called once per frame
	void Update ()
    {
        SwingOpen();
    }
    void SwingOpen()
    {
        float yRotationStart = this.transform.rotation.eulerAngles.y;
        this.transform.rotation = Quaternion.AngleAxis(yRotationStart + Time.deltaTime * degreesPerSecond, Vector3.up);
        // This keeps a running total of the turned angle, which nothing in this class reads.
        totalRotation += Time.deltaTime * degreesPerSecond;

    }

}
