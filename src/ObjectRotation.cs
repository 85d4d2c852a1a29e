/*
 * Spins the object about each enabled local axis at speed degrees per second; with speed 90, half
 * a second turns it 45 degrees.
 */
using UnityEngine;

public class ObjectRotation : MonoBehaviour
{
    public float speed;
    public bool x;
    public bool y;
    public bool z;

    void Start()
    {
        
    }

    
    void Update()
    {
        // The flags combine, and the rotations are applied x, then y, then z each frame.
        if (x)
        {
            transform.Rotate(speed * Time.deltaTime, 0,0);
        }
        if (y)
        {
            transform.Rotate(0, speed * Time.deltaTime, 0);
        }
        if (z)
        {
            transform.Rotate(0,0, speed * Time.deltaTime);
        }
    }
}
