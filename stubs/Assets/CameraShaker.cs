// Stand-in for the camera-shake asset (EZCameraShake): a shake rises over fadeInTime and dies
// over fadeOutTime, moving the camera by up to magnitude; roughness sets how fast it changes.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace EZCameraShake
{
	public class CameraShaker : MonoBehaviour
	{
		public static CameraShaker Instance;

		class Shake
		{
			public float magnitude, roughness, fadeInTime, fadeOutTime, time;
		}

		readonly List<Shake> shakes = new List<Shake> ();
		Vector3 restPosition;

		void Awake ()
		{
			Instance = this;
			restPosition = transform.localPosition;
		}

		public void ShakeOnce (float magnitude, float roughness, float fadeInTime, float fadeOutTime)
		{
			shakes.Add (new Shake { magnitude = magnitude, roughness = roughness, fadeInTime = fadeInTime, fadeOutTime = fadeOutTime });
		}

		void Update ()
		{
			Vector3 offset = Vector3.zero;
			foreach (Shake shake in shakes) {
				shake.time += Time.deltaTime;
				float strength = shake.time < shake.fadeInTime ? shake.time / shake.fadeInTime
					: 1 - (shake.time - shake.fadeInTime) / shake.fadeOutTime;
				float phase = shake.time * shake.roughness;
				offset += new Vector3 (MathF.Sin (phase), MathF.Cos (phase), 0) * MathF.Sin (phase * 1.7f + 1) * shake.magnitude * Mathf.Clamp01 (strength);
			}
			shakes.RemoveAll (shake => shake.time >= shake.fadeInTime + shake.fadeOutTime);
			transform.localPosition = restPosition + offset;
		}
	}
}
