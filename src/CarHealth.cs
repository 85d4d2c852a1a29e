/*
 * Keeps a car's health, starting at 100, which TakeDamage lowers by the damage given.
 */
using UnityEngine;

public class CarHealth : MonoBehaviour
{
	public int health = 100;

	public void TakeDamage (int damage)
	{
		health -= damage;
	}
}
