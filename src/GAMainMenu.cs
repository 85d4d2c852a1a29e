/*
 * On Start, logs the active scene's name as a screen view.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GAMainMenu : MonoBehaviour
{
	void Start ()
	{
		GoogleAnalytics.instance.LogScreen (SceneManager.GetActiveScene ().name);
	}
}
