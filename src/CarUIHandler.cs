/*
 * Binds UI controls to the player car. When BoostManager raises OnCarEnabled, it looks up the
 * Player-tagged car and its controller, rigidbody and boost manager. Jump, OnBoostStart and
 * OnBoostEnd do nothing until that lookup has happened. A goal event sets goalImage to white, and
 * Update then fades it back toward clear.
 */
using UnityEngine;
using UnityEngine.UI;

public class CarUIHandler : MonoBehaviour
{
	private BoostManager bM;
	private RCCCarControllerV2 carCon;
	private GameObject Car;
	private Rigidbody carRigidbody;


	public Image goalImage;

	public Image boostFill;

	/// <summary>
	/// Set by OnGoal and cleared at the end of every Update, so it stays true for only one frame.
	/// </summary>
	bool goal;
	float timer;

	float timeBetweenJumps = 3.2f;

	void Start ()
	{
		BoostManager.OnCarEnabled += OnCarEnabled;
	}

	void OnEnable ()
	{
		Goal.OnGoal += OnGoal;
	}

	void Update ()
	{
		timer += Time.deltaTime;

		if (goal) {
			goalImage.color = Color.white;
		} else {
			// The lerp fraction is 5 times deltaTime. At 60 fps that closes about 8% of the
			// remaining gap each frame.
			goalImage.color = Color.Lerp (goalImage.color, Color.clear, 5 * Time.deltaTime);
		}

		goal = false;
	}

	void OnGoal (GameObject obj)
	{
		goal = true;
	}

	void OnCarEnabled ()
	{
		Car = GameObject.FindGameObjectWithTag ("Player");
		carCon = Car.GetComponent<RCCCarControllerV2> ();
		carRigidbody = Car.GetComponent<Rigidbody> ();
		bM = Car.GetComponent<BoostManager> ();
	}

	public void Jump ()
	{
		// timer counts seconds since the last jump, so jumps less than 3.2 seconds apart are
		// ignored.
		if (Car != null && timer >= timeBetweenJumps) {
			carRigidbody.AddRelativeForce (-transform.forward * 2 + Vector3.up * 400000);
			carRigidbody.angularVelocity = new Vector3 (0, 0, -30);
			timer = 0;
		}

	}

	void OnDisable ()
	{
		Goal.OnGoal -= OnGoal;
	}

	void OnDestroy ()
	{
		BoostManager.OnCarEnabled -= OnCarEnabled;
	}

	public void OnBoostStart ()
	{
		if (Car != null) {
			// Stored boost must be at least 0.9 before boosting can turn on again.
			if (bM.boostamount >= 0.9f) {
				bM.canBoost = true;
			}
			if (bM.canBoost) {
				EZCameraShake.CameraShaker.Instance.ShakeOnce (.4f, 4f, .1f, 2f);
				carCon.engineTorque = bM.boostTorque;
				bM.targetBlur = bM.maxBlur;
				bM.speedParticals.Play ();
			}
		}
	}

	public void OnBoostEnd ()
	{
		if (Car != null) {
			// Torque, blur, fov and particles are restored only when canBoost is false, which
			// happens once stored boost is at or below 0.1. While canBoost stays true, this call
			// leaves the boost running.
			if (bM.boostamount <= 0.1f) {
				bM.canBoost = false;
			}
			if (!bM.canBoost) {
				carCon.engineTorque = bM.originalTorque;
				bM.targetBlur = bM.minBlur;
				bM.targetfov = bM.minFov;
				bM.speedParticals.Stop ();
			}
		}
	}
}
