/*
 * Casts a ray each physics step and sets the public ballInfront flag when it hits the object
 * tagged Ball. CarAi reads that flag to choose between steering toward the ball and pushing
 * forward. The flag is set only on a hit and cleared only by Retain, so it latches briefly.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AiBallCheck : MonoBehaviour
{
    GameObject Ball;
    public bool ballInfront;
   

    private void Awake()
    {
        Ball = GameObject.FindGameObjectWithTag("Ball");
    }

    private void FixedUpdate()
    {
        
        Debug.DrawRay(transform.position, transform.forward,Color.white,50);
        CheckforBall();

        if (ballInfront)
        {
            StartCoroutine(Retain());
        }
    }

    void CheckforBall()
    {
        // The ray points halfway between forward and up, 45 degrees above the nose, and the 30 is
        // measured along that diagonal.
        Ray ray = new Ray(transform.position,transform.forward+transform.up);
        RaycastHit hit;

        if(Physics.Raycast(ray , out hit, 30))
        {
            if(hit.collider.gameObject.tag == "Ball")
            {
                ballInfront = true;
            }
        }
    }

    /// <summary>
    /// Clears the flag after 0.4 s of scaled time; while the ball is still being hit, the next
    /// physics step sets it again.
    /// </summary>
    IEnumerator Retain()
    {
        yield return new WaitForSeconds(0.4f);
        ballInfront = false;
    }

}
