/*
 * Runs the main menu. It shows the splash panel for 5 s only on the first menu load of a session,
 * switches between the main and mode panels, and turns the menu inputs into static Difficulty
 * values. Moving to mode selection is gated: the car picked in RCCCarChange needs enough
 * tournament wins stored under Won, and otherwise a warning image flashes and fades out.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UIManger : MonoBehaviour
{
    //main panel//Start menu
    public GameObject mainPanel;
    public GameObject ModePanel;
    public Slider DiffucultySlider;
    public Text dText;
    public InputField roundsText;
    public GameObject splashPanel;
   
    RCCCarChange carChange;

    public Image WinTornametsImage;
    bool dialog;
    /// <summary>
    /// The field is static, so it stays false for the rest of the session after the first menu
    /// load, and later menu loads skip the splash.
    /// </summary>
    private static bool started = true;
    private void Awake()
    {
        carChange = Camera.main.GetComponent<RCCCarChange>();


      
    }
    private void Start()
    {


        // Resets the time scale, which a finished match may have left low.
        Time.timeScale = 1;
        ToMenu();
        StartCoroutine(Started());
    }

    private void Update()
    {
        if (!dialog)
        {
            // Fades toward transparent at a factor of 2 × deltaTime whenever no warning is active;
            // RemoveDialog ends the warning after 2 s.
            WinTornametsImage.color = Color.Lerp(WinTornametsImage.color, Color.clear, 2 * Time.deltaTime);
        }
      
    }

    public void ShowAddToUnlock()
    {
    }


    //Menu
    #region Menu
    public void ToMenu()
    {
        mainPanel.SetActive(true);
        ModePanel.SetActive(false);
    }

   
    public void ToModeSelect()
    {
        // Car index 0 always passes. Index 1 needs a won tournament (Won 1 or 2), and index 2
        // needs Won = 2 from tournament 2.
        if (PlayerPrefs.GetInt("Won") >= carChange.activeObjectIdx)
        {
            mainPanel.SetActive(false);
            ModePanel.SetActive(true);
            carChange.SelectCar();
        }else
        {
            dialog = true;
            WinTornametsImage.color = Color.white;
            StartCoroutine(RemoveDialog());
            return;
            
        }
        
        

        
      
    }
    #endregion
    #region modeSelectPanel

    public void SetRounds()
    {
        int roundVal;
        // Input that is not a number parses to 0, so "abc", "0" and "-3" all give 2 goals, while
        // "5" gives 5.
        int.TryParse(roundsText.text, out roundVal);
        if (roundVal > 0)
        {
            Difficulty.goals = roundVal;
        }else
        {
            Difficulty.goals = 2 ;
        }
    }
    IEnumerator Started()
    {
        // Without this wait the coroutine hides the splash during Start, before the first frame is
        // drawn.
        if(started)
        {
            yield return new WaitForSeconds(5);
        }
        splashPanel.SetActive(false);
        started = false;
    }
    IEnumerator RemoveDialog()
    {

        yield return new WaitForSeconds(2);
        dialog = false;
    }
    public void SetDiffuculty()
    {

        // Slider values 1, 2 and 3 set Easy, Normal and Hard and store the same number as
        // Difficulty.level, which is the enemy count for quick matches. Whole values outside 1 to
        // 3 match no case and change nothing.
        int diff = int.Parse(DiffucultySlider.value.ToString());
       
     
        switch (diff)
        {
            case 1:
                {
                    dText.text = "Easy";
                    dText.color = Color.green;
                    Difficulty.level = 1;
                    Debug.Log(Difficulty.level);
                    break;
                }
            case 2:
                {
                    dText.text = "Normal";
                    dText.color = Color.yellow;
                    Difficulty.level = 2;
                    Debug.Log(Difficulty.level);
                    break;
                }
            case 3:
                {
                    dText.text = "Hard";
                    dText.color = Color.red;
                    Difficulty.level = 3;
                    Debug.Log(Difficulty.level);
                    break;
                }
        }


    }
    #endregion

}
