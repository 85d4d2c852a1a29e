/*
 * Static settings read and written by other scripts. They last for the whole process rather than
 * per scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class Difficulty {
	public static int matches = 1;
	public static int level = 1;
	public static int goals = 2;

	public static bool tornament;
	public static int  CarIndex;

	public static int tornamentWon;
	public static int tornamentId;
}
