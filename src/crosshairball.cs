/*
 * Plain class, not a component, whose owner calls MoveCrossHair every frame. Each call casts a ray
 * straight down from the ball for up to 100 units and eases the crosshair toward a point half a
 * unit above the hit.
 */
using UnityEngine;

public class CrossHairBall {

	public Transform posHair;
	Transform transBall;

	private Quaternion startRotation;

	private float rotationSpeed = 30f;

	public CrossHairBall (Quaternion rotation, Transform crossHair,Transform ball) {
		startRotation = rotation;
		posHair = crossHair;
		transBall = ball;
	}

	public void MoveCrossHair () {
		Vector3 targetPos;
		Ray ballRay = new Ray (transBall.position, -Vector3.up);
		RaycastHit hit;
		// If nothing is hit within 100 units, the crosshair stays where it was.
		if (Physics.Raycast (ballRay,out hit,100f)) {
			targetPos = hit.point + Vector3.up * 0.5f;
			posHair.position = Vector3.Lerp (posHair.position, targetPos, 5f * Time.deltaTime);
		}
	}
}
