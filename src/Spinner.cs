/*
 * Adds rotPerSecond, in degrees per second, to this object's Euler angles each frame.
 */
using UnityEngine;

public class Spinner : MonoBehaviour {
    public Vector3 rotPerSecond = new Vector3(0, 360, 0);
    
	void Update () {
        transform.eulerAngles += rotPerSecond * Time.deltaTime;
	}
}
