/*
 * Runs a match scene. A countdown spawns the chosen player car, each goal raised by Goal schedules
 * an end check one second later, and once either side reaches GoalManager.MaxGoalCount the result
 * panel shows a win or loss image. Quick matches end there; tournament matches go on through
 * TornamentWinCheck and MatchCheck, which record a final win in PlayerPrefs and offer the next
 * match. NextMatch lowers Difficulty.matches and reloads scene 2 after an interstitial ad. Time is
 * slowed at pause and at match end, which is why the scene load waits in real time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameManger : MonoBehaviour
{
    public bool maxGoaled;
    public GameObject resetPanel;
    public bool gameEnd;
    public GameObject[] playerCar;
    public Sprite winningImage;
    public Sprite LossingImage;
    public Sprite pauseImage;


    public Button pauseButton;
    [HideInInspector]
    public bool paused;
    public Text countDownText;
    public Text GoalsToDo;
    public Button resumeButton;
    public Button PuaseBn;
    public Button nextMatchBn;
    public Button restartBn;
    public Button menuBn;



    GoalManager goalManager;
    private Image resetPanelImage;
    public GameObject loading;
    public GameObject Add;
    public Text MatchText;
    private void Awake()
    {
        // Tournament matches show how many matches remain, a number that NextMatch counts down.
        if (Difficulty.tornament)
        {
            MatchText.text = "Matche : " + Difficulty.matches;
        }

 

        // Requests an interstitial when the scene wakes; LoadNextMatch shows one before the next
        // load.
        AdmobAd.Instance().LoadInterstitialAd(true);

        // A GameObject tagged GoalManager with a GoalManager component must exist, because every
        // win check reads its counts.
        goalManager = GameObject.FindGameObjectWithTag("GoalManager").GetComponent<GoalManager>();
        resetPanelImage = resetPanel.GetComponent<Image>();
    }


    public void Pause()
    {
        // Each call flips the state, so this one method both pauses and resumes.
        paused = !paused;

        // Once gameEnd is set, the pause branch is skipped and the result panel keeps its win or
        // loss image.
        if (paused && !gameEnd)
        {
            if (Difficulty.tornament)
            {
                Add.SetActive(true);              
            }
           
            resetPanel.SetActive(paused);
            pauseButton.gameObject.SetActive(false);
            resumeButton.gameObject.SetActive(true);
            resetPanelImage.sprite = pauseImage;
            // Time is slowed to 0.07 rather than stopped, so scaled coroutines and physics still
            // creep forward while paused.
            Time.timeScale = 0.07f;

        }
        else
        {
            if (Difficulty.tornament)
            {
                Add.SetActive(false);
            }
          
            resumeButton.gameObject.SetActive(false);
            pauseButton.gameObject.SetActive(true);
            resetPanel.SetActive(paused);
            Time.timeScale = 1;

        }

    }

    private void Start()
    {

        if (Difficulty.tornament)
        {
            Add.SetActive(false);
        }
      
        resumeButton.gameObject.SetActive(false);
        pauseButton.interactable = true;
        // timeScale carries over between scenes, and the previous match ended at 0.04, so it is
        // reset here.
        Time.timeScale = 1f;
        gameEnd = false;
        GoalsToDo.text = "" + Difficulty.goals;
        StartCoroutine(StartSpawn());

    }


    private void OnEnable()
    {
        // Paired with OnDisable so the static event keeps no handler for a disabled manager.
        Goal.OnGoal += OnGoal;
    }

  

    private void OnDisable()
    {
        Goal.OnGoal -= OnGoal;
    }

    private void OnGoal(GameObject goal)
    {
       // Invoke uses scaled time; while Goal's 0.2 time scale holds, this one-second wait lasts
       // five real seconds.
       Invoke("GameEndCheck",1);
    }

    IEnumerator StartSpawn()
    {
        // Shows 0, 1, 2 and 3 for a second each, so "Go" and the car appear 4 s in, one second
        // after EnemyManager spawns the enemies.
        for(int i=0;i<=3;i++)
        {
            countDownText.text = "" + i;
        
            yield return new WaitForSeconds(1);
        }
        countDownText.text = "Go";
        // Difficulty.CarIndex must be a valid index into playerCar.
        Instantiate(playerCar[Difficulty.CarIndex]);
        yield return new WaitForSeconds(1.5f);
        countDownText.text = "";
    }

    private void WinningCheck()
    {
  
        // The player check comes first, so if both counts have reached the limit the match is
        // shown as a win.
        if (goalManager.playerGoalCount >= goalManager.MaxGoalCount)
        {
            //win code
            if (Difficulty.tornament)
            {
                Add.SetActive(true);

            }
          
            resetPanelImage.sprite = winningImage;

            pauseButton.interactable = false;


        }
        else if (goalManager.enemyGoalCount >= goalManager.MaxGoalCount)
        {
            //lose code
           
            gameEnd = true;
            if (Difficulty.tornament)
            {
                Add.SetActive(true);

            }
            resetPanelImage.sprite = LossingImage;
            pauseButton.interactable = false;
         
       

        }
    }

    void GameEndCheck()
    {
        // Each goal schedules one call, and only a call made after a side reaches MaxGoalCount
        // acts. With a limit of 3, the checks at 1–1 and 2–1 do nothing, and the one at 3–1 shows
        // the panel.
        if (goalManager.playerGoalCount >= goalManager.MaxGoalCount || goalManager.enemyGoalCount >= goalManager.MaxGoalCount)
        {
           
            resetPanel.SetActive(true);
            // Near-frozen time after the match ends; the next scene load waits in real time.
            Time.timeScale = 0.04f;
            gameEnd = true;
            if (Difficulty.tornament)
            {
                TornamentWinCheck();
              
            }
            else
            {
                WinningCheck();
            }
           
        }
    }

    private void TornamentWinCheck()
    {
        if (goalManager.playerGoalCount >= goalManager.MaxGoalCount)
        {
            //win code
            resetPanelImage.sprite = winningImage;
            // Difficulty.matches is 1 only in the last match of a tournament, so only winning that
            // match stores "Won": 1 for tournament 1 and 2 for tournament 2. The menu reads this
            // key to unlock tournament 2 and cars.
            if(Difficulty.tornamentId==1 && Difficulty.matches == 1)
            {
                PlayerPrefs.SetInt("Won", 1);
            }else if (Difficulty.tornamentId == 2 && Difficulty.matches == 1)
            {
                PlayerPrefs.SetInt("Won", 2);
            }

            MatchCheck();


        }
        else if (goalManager.enemyGoalCount >= goalManager.MaxGoalCount)
        {
            //lose code

            gameEnd = true;
            // A loss blocks moving on to the next match and offers restart, though MatchCheck
            // hides restart again in the final match.
            nextMatchBn.interactable = false;
            restartBn.gameObject.SetActive(true);

            resetPanelImage.sprite = LossingImage;
            MatchCheck();


        }
    }

    private void MatchCheck()
    {

        // With more than one match left, the next-match button is shown. With one left, the
        // tournament is over and both next-match and restart are hidden; the ad panel is shown in
        // either case.
        if (Difficulty.matches > 1)
        {
            Add.SetActive(true);
            pauseButton.interactable = false;
           
            if (!Difficulty.tornament)
            {
                restartBn.gameObject.SetActive(false);
            }
            nextMatchBn.gameObject.SetActive(true);

        }else
        {
            Add.SetActive(true);
            pauseButton.interactable = false;
            restartBn.gameObject.SetActive(false);
            nextMatchBn.gameObject.SetActive(false);
        }
    }


    public void NextMatch()
    {
       
        // In a three-match tournament, two NextMatch calls bring this to 1, which makes the third
        // match the deciding one in TornamentWinCheck.
        Difficulty.matches--;
        loading.SetActive(true);
        StartCoroutine(LoadNextMatch());
    }

    IEnumerator LoadNextMatch()
    {
        // The wait is in real time because match end leaves time at 0.04, where a scaled 0.5 s
        // would take 12.5 real seconds.
        yield return new WaitForSecondsRealtime(0.5f);
     
        AdmobAd.Instance().ShowInterstitialAd();
        // Scene index 2 is the one Scenemanager loads for tournaments.
        SceneManager.LoadScene(2);
        AdsHandler.Instance.LoadAd();
        StopCoroutine("LoadNextMatch");
       
    }

}
