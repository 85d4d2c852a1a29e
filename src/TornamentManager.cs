/*
 * Runs a match scene without ads or match progression. A countdown spawns the chosen car, every
 * Goal event schedules GameEndCheck one second later, and once either count reaches MaxGoalCount
 * the result panel shows a win or loss image. Pause toggles the same panel with a pause image and
 * slows time. Results are not stored and no next match is offered.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// A tournament variant of GameManger; like it, each goal leads to GameEndCheck 1 second later.
/// </summary>
public class TornamentManager : MonoBehaviour
{
    public bool maxGoaled;
    public GameObject resetPanel;
    public bool gameEnd;
    public GameObject[] playerCar;

    public Sprite winningImage;
    public Sprite LossingImage;
    public Sprite pauseImage;


    public Button pauseButton;
    public Button restartButton;
    [HideInInspector]
    public bool paused;
    public Text countDownText;
    public Text GoalsToDo;
    public Button resumeButton;
    public Button PuaseBn;


    GoalManager goalManager;
    private Image resetPanelImage;
   
    private void Awake()
    {
     
        // A GameObject tagged GoalManager with a GoalManager component must exist, because all end
        // checks read its counts.
        goalManager = GameObject.FindGameObjectWithTag("GoalManager").GetComponent<GoalManager>();
        resetPanelImage = resetPanel.GetComponent<Image>();
    }


    public void Pause()
    {
        // Each call flips the state, so one method serves both pause and resume.
        paused = !paused;
     

        // After the match has ended the pause panel is not shown, so the result image stays.
        if (paused && !gameEnd)
        {
            resetPanel.SetActive(paused);
            pauseButton.gameObject.SetActive(false);
            resumeButton.gameObject.SetActive(true);
            resetPanelImage.sprite = pauseImage;
            // Time is slowed to 0.07 rather than stopped, so scaled waits and physics keep
            // creeping forward.
            Time.timeScale = 0.07f;

        }
        else
        {
            resumeButton.gameObject.SetActive(false);
            pauseButton.gameObject.SetActive(true);
            resetPanel.SetActive(paused);
            Time.timeScale = 1;

        }

    }

    private void Start()
    {
        resumeButton.gameObject.SetActive(false);
        pauseButton.interactable = true;
        // timeScale carries over between scenes, so it is reset to 1 for the new match.
        Time.timeScale = 1f;
        gameEnd = false;
        GoalsToDo.text = "" + Difficulty.goals;
        StartCoroutine(StartSpawn());
    }

    private void OnEnable()
    {
        // Unsubscribed in OnDisable so the static event keeps no handler for a disabled manager.
        Goal.OnGoal += OnGoal;
    }

    private void OnDisable()
    {
        Goal.OnGoal -= OnGoal;
    }

    private void OnGoal(GameObject goal)
    {
        Invoke("GameEndCheck", 1);
    }

    IEnumerator StartSpawn()
    {
        // Shows 0 to 3 for one second each, so the car appears after 4 s of scaled time.
        for (int i = 0; i <= 3; i++)
        {
            countDownText.text = "" + i;
            yield return new WaitForSeconds(1);
            Debug.Log(i);
        }
        countDownText.text = "Go";
        Instantiate(playerCar[Difficulty.CarIndex]);
        yield return new WaitForSeconds(1.5f);
        countDownText.text = "";
    }

    private void WinningCheck()
    {
        // The player is checked first, so the match counts as a win if both counts have reached
        // the limit.
        if (goalManager.playerGoalCount >= goalManager.MaxGoalCount)
        {
            //win code
            resetPanelImage.sprite = winningImage;
            pauseButton.interactable = false;

        }
        else if (goalManager.enemyGoalCount >= goalManager.MaxGoalCount)
        {
            //lose code
            gameEnd = true;
            resetPanelImage.sprite = LossingImage;
            pauseButton.interactable = false;
            // A loss disables restart as well as pause.
            restartButton.interactable = false;

        }
    }

    void GameEndCheck()
    {
        // Only a call made after a side reaches the limit acts, and earlier goals pass through.
        // With a limit of 2, the check at 1–0 does nothing and the one at 2–0 ends the match.
        if (goalManager.playerGoalCount >= goalManager.MaxGoalCount || goalManager.enemyGoalCount >= goalManager.MaxGoalCount)
        {
            resetPanel.SetActive(true);
            // Near-frozen time keeps the scene almost still behind the result panel.
            Time.timeScale = 0.07f;
            gameEnd = true;
            WinningCheck();
        }
    }
}
