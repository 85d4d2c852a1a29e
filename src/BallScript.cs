/*
 * Drives the match ball. Touching a car tagged Player pushes the ball toward the object tagged
 * Goal2, and touching one tagged Enemy pushes it toward Goal1; each plays a hit sound above a
 * speed threshold. A goal event from Goal sets a flag, hides the ball and freezes its physics. The
 * next Update sees the flag and starts ResetBall, which plays the effects, waits three seconds and
 * puts the ball back at resetPos. The CrossHairBall built in Start is stepped every Update to keep
 * a marker under the ball.
 */
using UnityEngine;
using System.Collections;
public class BallScript : MonoBehaviour
{
	AudioSource ballHitSound;

	public bool insideD;

	[HideInInspector]
	public Transform Car;
	public GameObject CrossHair;
	[HideInInspector]
	public CrossHairBall ballCross;

	/// <summary>
	/// World position that ResetBall moves the ball to after a goal.
	/// </summary>
	Vector3 resetPos = new Vector3(0f,13.97f,-155.9f);
	Vector3 resetOffset = Vector3.up * 15f;

	Rigidbody ballRigidbody;
	RCCCarCamera mainCamera;
	Component[] parts;

	bool goaled;

	void Awake () {
		mainCamera = Camera.main.GetComponent <RCCCarCamera>();
		ballRigidbody = GetComponent<Rigidbody>();
		// Collects every ParticleSystem under the object tagged ResetEffect, so that object must
		// exist in the scene at Awake.
		parts = GameObject.FindGameObjectWithTag ("ResetEffect").GetComponentsInChildren<ParticleSystem>();
		ballHitSound = GetComponent<AudioSource> ();
	}

	void Start () {
		ballCross = new CrossHairBall (CrossHair.transform.rotation, CrossHair.transform, transform);
		gameObject.GetComponent<SphereCollider> ().enabled = true;
		gameObject.GetComponent<MeshRenderer> ().enabled = true;
		ballRigidbody.isKinematic = false;
	}
	void OnEnable () {
		Goal.OnGoal += OnGoal;
		goaled = false;
	}

	void Update () {
		// The flag is cleared before the coroutine starts, so one goal starts only one reset even
		// though Update runs every frame.
		if (goaled) {
			goaled = false;
			StartCoroutine (ResetBall ());
		}

		ballCross.MoveCrossHair ();
	}
	
	void OnCollisionEnter(Collision other)
	{
		if (other.gameObject.CompareTag ("Player")) {
			Vector3 dir = GameObject.FindGameObjectWithTag ("Goal2").transform.position - transform.position;
			// dir is not normalized, so the force grows with the distance to the goal as well as
			// with impact speed. For example, a relative speed of 30 scales dir by 10.
			ballRigidbody.AddForce(dir * other.relativeVelocity.magnitude/3f , ForceMode.Force);

			if(other.relativeVelocity.magnitude > 10)
			{
				ballHitSound.Play();
			}
		} else if (other.gameObject.CompareTag ("Enemy")) {
			Vector3 dir = GameObject.FindGameObjectWithTag ("Goal1").transform.position - transform.position;
			NavMeshAgent nav = other.gameObject.GetComponent<NavMeshAgent>();
			// The enemy push uses the agent's own speed, halved, instead of the collision's
			// relative speed. It requires a NavMeshAgent on the enemy.
			ballRigidbody.AddForce(dir * nav.velocity.magnitude/2 , ForceMode.Force);

			if(other.relativeVelocity.magnitude > 20)
			{
				ballHitSound.Play();
			}
		}
	}
	
	void OnDisable () {
		Goal.OnGoal -= OnGoal;
	}

	void OnGoal(GameObject goal)
	{
		goaled = true;
		gameObject.GetComponent<SphereCollider> ().enabled = false;
		gameObject.GetComponent<MeshRenderer> ().enabled = false;
		// Kinematic keeps physics from moving the ball while it is hidden.
		ballRigidbody.isKinematic = true;
	}

	public IEnumerator ResetBall () {
		// Only systems that are not already playing are started.
		foreach (ParticleSystem par in parts) {
			if(par.isPlaying)
				continue;
			par.Play();
		}
		yield return new WaitForSeconds (3);
		goaled = false;
		gameObject.GetComponent<SphereCollider> ().enabled = true;
		gameObject.GetComponent<MeshRenderer> ().enabled = true;
		// Position is set while the body is still kinematic, and physics resumes afterwards.
		transform.position = resetPos;
		ballRigidbody.isKinematic = false;
		foreach (ParticleSystem par in parts) {
			par.Stop();
		}
	}
}
