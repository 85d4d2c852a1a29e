/*
 * Logs the active scene's name as a screen view on Start.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GAQuickMatch : MonoBehaviour
{
	void Start ()
	{
		GoogleAnalytics.instance.LogScreen (SceneManager.GetActiveScene ().name);
	}
}
