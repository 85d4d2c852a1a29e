/*
 * Places a pointer on the Player-tagged car every frame and eases its rotation toward the
 * Ball-tagged object, so it shows the way to the ball.
 */
using UnityEngine;

public class BallPointer : MonoBehaviour
{
    Transform Car;
    Transform ball;
    private void Awake()
    {
    }

    private void OnEnable()
    {
        // Both tags must resolve when the pointer is enabled, because Update uses these transforms
        // every frame.
        ball = GameObject.FindGameObjectWithTag("Ball").transform;
        Car = GameObject.FindGameObjectWithTag("Player").transform;
    }

    void Update()
    {
        transform.position = Car.position;
        Vector3 relative = ball.position - transform.position;
        Quaternion targetRotation = Quaternion.LookRotation(relative);
        // Zeroing the x and z quaternion parts leaves only the turn about the vertical axis, so
        // the pointer stays level.
        targetRotation.x = 0;
        targetRotation.z = 0;

        // A factor of 6 × deltaTime closes about a tenth of the remaining angle per frame at 60
        // fps.
        transform.rotation = Quaternion.Lerp(transform.rotation, targetRotation, 6 * Time.deltaTime);

    }
}
