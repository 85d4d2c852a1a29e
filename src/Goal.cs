/*
 * Handles a goal when the ball enters this trigger. It slows time to 0.2, raises the static OnGoal
 * event, credits the goal to the side given by goalID, replays the goal particle effect at the
 * ball and shakes the camera shortly after. GoalManager and the match managers listen to OnGoal,
 * and they act after a delay so the new count is in place.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Goal : MonoBehaviour
{

    public int goalID;

    GoalManager goalManager;
    public delegate void Goaled(GameObject goal);
    public static event Goaled OnGoal;
    private GameObject goalEffect;
    private GameObject ball;

    private BallScript ballScript;

    private void Awake()
    {
        goalManager = GameObject.FindGameObjectWithTag("GoalManager").GetComponent<GoalManager>();
        ball = GameObject.FindGameObjectWithTag("Ball");
        goalEffect = GameObject.FindGameObjectWithTag("GoalEffect");
        ballScript = ball.GetComponent<BallScript>();

    }

    private void OnEnable()
    {
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject == ball)
        {
            Time.timeScale = 0.2f;
            // The event fires before UpdateGoal, so listeners that run at once still see the old
            // counts.
            OnGoal(this.gameObject);
            UpdateGoal();
            goalEffect.transform.position = other.transform.position;
            goalEffect.GetComponent<ParticleSystem>().Stop();
            goalEffect.GetComponent<ParticleSystem>().Play();
            StartCoroutine(CamShakeOnGoal());
        }
    }

    IEnumerator CamShakeOnGoal()
    {
        // This is 0.2 s of scaled time, which at the 0.2 time scale set above is about one real
        // second.
        yield return new WaitForSeconds(0.2f);
        EZCameraShake.CameraShaker.Instance.ShakeOnce(0.5f,15,0.1f,0.7f);
    }

    void UpdateGoal()
    {
        // A goalID of 1 credits the player and 2 credits the enemy. Any other value scores for
        // nobody, though the event and effects still run.
        switch (goalID)
        {
            case 1:
                {
                    goalManager.playerGoalCount++;
                    break;
                }
            case 2:
                {
                    goalManager.enemyGoalCount++;
                    break;
                }
        }
    }
}
