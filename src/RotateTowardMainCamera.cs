/*
 * Turns this object each frame to face the main camera.
 */
using UnityEngine;

public class RotateTowardMainCamera : MonoBehaviour {
	void Update () {
	    transform.LookAt(Camera.main.transform.position);
	}
}
