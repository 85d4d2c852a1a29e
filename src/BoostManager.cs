using UnityEngine;

/// <summary>
/// The player car's boost. CarUIHandler waits for OnCarEnabled to find the car, then starts and
/// ends the boost; the amount drains while it runs and refills otherwise.
/// </summary>
public class BoostManager : MonoBehaviour
{
	public delegate void CarEnabled ();
	public static event CarEnabled OnCarEnabled;

	public float boostamount = 1;
	public bool canBoost;
	public float originalTorque;
	public float boostTorque;
	public float maxBlur;
	public float minBlur;
	public float targetBlur;
	public float minFov;
	public float targetfov;
	public ParticleSystem speedParticals;

	float drainPerSecond = 0.5f;
	float refillPerSecond = 0.2f;

	void Awake ()
	{
		originalTorque = GetComponent<RCCCarControllerV2> ().engineTorque;
	}

	void OnEnable ()
	{
		if (OnCarEnabled != null)
			OnCarEnabled ();
	}

	void Update ()
	{
		float change = canBoost ? -drainPerSecond : refillPerSecond;
		boostamount = Mathf.Clamp01 (boostamount + change * Time.deltaTime);
	}
}
