/*
 * Moves this object back and forth between its start position and start plus goalDelta, easing
 * toward the current goal.
 */
using UnityEngine;

public class LoopMover : MonoBehaviour {
    public Vector3 goalDelta = new Vector3(0, 20, 0);
    public float moveSpeed = 0.5f;

    Vector3 startPos, endPos, goalPos;	

	void Start () {
        startPos = transform.position;
        endPos = startPos + goalDelta;
        goalPos = endPos;
	}
	
	void Update () {
	    // Lerping by a frame fraction slows down near the goal and never quite reaches it, so this
	    // 1-unit threshold is what switches direction.
	    if (Vector3.Distance(transform.position, goalPos) < 1f) {
            if (goalPos == startPos) {
                goalPos = endPos;
            } else {
                goalPos = startPos;
            }
        } else {
            transform.position = Vector3.Lerp(transform.position, goalPos, Time.deltaTime * moveSpeed);
        }
	}
}
