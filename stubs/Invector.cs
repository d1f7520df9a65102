// Stand-in for the Invector third-person controller asset: only what the game's scripts name or call.
using System.Collections;
using UnityEngine;

namespace Invector.vCharacterController { }

namespace Invector.IK { }

namespace Invector.vActionCamera {
	public class ShakeCamera : MonoBehaviour {
		public float shakeIntensity;
		public float shakeDecay = 0.002f;
		public bool isShakeRunning;

		public void DoShake ()
		{
			StartCoroutine (Shake ());
		}

		// Moves the camera by up to the intensity each frame, the intensity decaying to nothing, then
		// puts it back.
		IEnumerator Shake ()
		{
			isShakeRunning = true;
			Vector3 origin = transform.position;
			for (float intensity = shakeIntensity; intensity > 0; intensity -= shakeDecay) {
				transform.position = origin + new Vector3 (Random.Range (-intensity, intensity), Random.Range (-intensity, intensity), 0);
				yield return null;
			}
			transform.position = origin;
			isShakeRunning = false;
		}
	}
}

public class InvectorJoystick : MonoBehaviour {
	public bool stopMovement;
}
