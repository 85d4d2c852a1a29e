/*
 * Drives an enemy car. While its AiBallCheck child sees no ball, the NavMeshAgent steers toward
 * the ball's ballCross.posHair target; once the ball is seen, a large forward force goes into the
 * rigidbody instead. The wheel meshes spin from the agent's speed every frame.
 */
using UnityEngine;


public class CarAi : MonoBehaviour
{
    GameObject Ball;
    NavMeshAgent nav;
    AiBallCheck AiBallCheck;
    Rigidbody carRigidbody;
    BallScript ballScript;
    public bool insideD;
    public Transform WheelFL;
    public Transform WheelFR;
    public Transform WheelRL;
    public Transform WheelRR;



    private void Awake()
    {
        carRigidbody = GetComponent<Rigidbody>();
        // The child check supplies ballInfront, which switches between the two modes below.
        AiBallCheck = GetComponentInChildren<AiBallCheck>();
        Ball = GameObject.FindGameObjectWithTag("Ball");
        ballScript = Ball.GetComponent<BallScript>();
        nav = GetComponent<NavMeshAgent>();
    }

    void Update()
    {

        if (AiBallCheck.ballInfront == false)
        {
            // Clearing the rigidbody velocity every frame leaves the movement to the agent while
            // it chases.
            carRigidbody.velocity = Vector3.zero;
            nav.SetDestination(ballScript.ballCross.posHair.position);

        }else
        {
            // This force is applied every frame while ballInfront holds, so the push lasts as long
            // as the check keeps the flag set.
            carRigidbody.AddForce(transform.forward * 39000);
        }

       
        RotateWheel();


    }
    void RotateWheel()
    {
        // Each wheel turns speed × deltaTime × 120 degrees per frame; at speed 10 and 0.02 s that
        // is 24 degrees.
        WheelFL.Rotate(nav.velocity.magnitude * Time.deltaTime * 120, 0, 0);
        WheelFR.Rotate(nav.velocity.magnitude * Time.deltaTime * 120, 0, 0);
        WheelRL.Rotate(nav.velocity.magnitude * Time.deltaTime * 120, 0, 0);
        WheelRR.Rotate(nav.velocity.magnitude * Time.deltaTime * 120, 0, 0);
    }

}
