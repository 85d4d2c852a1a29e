/*
 * Runs the menu scene. Buttons switch between the mode, quick-match and tournament panels, and the
 * play buttons write match settings into the static Difficulty class before loading a scene: 0 for
 * the menu, 1 for a quick match and 2 for a tournament match. Each load shows the loading panel,
 * waits half a second, shows an interstitial ad, loads the scene and then asks AdsHandler to load
 * another ad.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Scenemanager : MonoBehaviour
{
    public Button tornament2;
    public GameObject QuickMatchPanel;
    public GameObject ModeSelection;
    public GameObject tornamentSelectionPanel;
    public GameObject loading;
    public int goals;
    public int matches;
    bool HasPlayed;
    public void QuickMatchSetup()
    {
        QuickMatchPanel.SetActive(true);
        ModeSelection.SetActive(false);
        tornamentSelectionPanel.SetActive(false);

    }
    public void TornamentSelct()
    {
      
        QuickMatchPanel.SetActive(false);
        ModeSelection.SetActive(false);
        // Tournament 2 unlocks once any tournament has been won, since a win stores Won as 1 or 2.
        tornament2.interactable = PlayerPrefs.GetInt("Won") >= 1;
        tornamentSelectionPanel.SetActive(true);
    }
    public void ModeSelect()
    {
        tornamentSelectionPanel.SetActive(false);
        QuickMatchPanel.SetActive(false);
        ModeSelection.SetActive(true);

    }
   
    private void Awake()
    {
        AdmobAd.Instance().LoadInterstitialAd(true);


      
        // Copies the stored tournament result into Difficulty.tornamentWon, using 0 when nothing
        // has been saved.
        if(PlayerPrefs.HasKey("Won"))
        {
            Difficulty.tornamentWon = PlayerPrefs.GetInt("Won");
        }
        else
        {
            Difficulty.tornamentWon = 0;
        }


    }
    private void Start()
    {
    
       
    }
    public void PlayGame()
    {
        // A quick match is a single match; its goal target stays at whatever SetRounds last
        // stored.
        Difficulty.matches = 1;
        Difficulty.tornament = false;
        loading.SetActive(true);
        StartCoroutine(LoadQuickMatch());
    }


    public void PlayTonament(int id)
    {

        // Tournaments take goals and matches from this component's inspector values, not from the
        // menu input.
        Difficulty.goals = goals;
        Difficulty.matches = matches;
        Difficulty.tornamentId = id;
        Difficulty.tornament = true;
        loading.SetActive(true);
       
        StartCoroutine(LoadTournament());
    }
    public void MainMenu()
    {
        loading.SetActive(true);
        StartCoroutine(LoadMainMenu());
    }

    /// <summary>
    /// Resets goals and matches to the inspector values but keeps the current tornamentId, so the
    /// same tournament starts again from its first match.
    /// </summary>
    public void RestartTornament()
    {
        Difficulty.goals = goals;
        Difficulty.matches = matches;
        loading.SetActive(true);
        StartCoroutine(ReloadTournament());
    }

    /// <summary>
    /// Reloads the quick match with the Difficulty settings unchanged.
    /// </summary>
    public void Restart()
    {
        loading.SetActive(true);
        StartCoroutine(LoadQuickMatch());
    }


    IEnumerator LoadQuickMatch()
    {
        // The wait is in real time, so it lasts 0.5 s even when a finished match has left the time
        // scale at 0.04.
        yield return new WaitForSecondsRealtime(0.5f);
    
        AdmobAd.Instance().ShowInterstitialAd();
        SceneManager.LoadScene(1);
        AdsHandler.Instance.LoadAd();
        StopCoroutine("LoadQuickMatch");
    }
    IEnumerator ReloadTournament()
    {
        yield return new WaitForSecondsRealtime(0.5f);
    
        AdmobAd.Instance().ShowInterstitialAd();
        SceneManager.LoadScene(2);
        AdsHandler.Instance.LoadAd();
        StopCoroutine("LoadQuickMatch");
    }


    IEnumerator LoadTournament()
    {
        // This wait is scaled; from the menu the time scale is 1, so it also lasts 0.5 s.
        yield return new WaitForSeconds(0.5f);
    
        AdmobAd.Instance().ShowInterstitialAd();
        SceneManager.LoadScene(2);
        AdsHandler.Instance.LoadAd();
        StopCoroutine("LoadTournament");

    }


    IEnumerator LoadMainMenu()
    {
        yield return new WaitForSecondsRealtime(0.5f);
        AdmobAd.Instance().ShowInterstitialAd();
        SceneManager.LoadScene(0);
        AdsHandler.Instance.LoadAd();
        StopCoroutine("LoadMainMenu");
    }
}
