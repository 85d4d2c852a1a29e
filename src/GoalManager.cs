/*
 * Holds the player and enemy goal counts, which Goal increments and the match managers compare
 * with MaxGoalCount. After each goal it copies the counts to the score texts.
 */
using UnityEngine;
using UnityEngine.UI;


public class GoalManager : MonoBehaviour
{
    public int playerGoalCount;
    public int enemyGoalCount;
    [HideInInspector]
    public int MaxGoalCount;
    public Text PlayerScores;
    public Text EnemyScores;

    private void OnEnable()
    {
        Goal.OnGoal += OnGoal;
    }

    private void Update()
    {
      
     
    }

    private void Start()
    {
        playerGoalCount = 0;
        enemyGoalCount = 0;
        // The target comes from Difficulty.goals, set by the menu's SetRounds or by a tournament.
        // The counts restart at 0 whenever this component starts in a new scene.
        MaxGoalCount = Difficulty.goals;
      
    }

    private void OnGoal(GameObject goal)
    {
        // Delayed so the counts incremented in Goal.UpdateGoal, which runs right after the event,
        // are shown.
        Invoke("UpdateScore", 0.3f);
       
    }

    void UpdateScore()
    {
        PlayerScores.text = "" + playerGoalCount;
        EnemyScores.text = "" + enemyGoalCount;
    }


    private void OnDisable()
    {
        Goal.OnGoal -= OnGoal;
    }
}
