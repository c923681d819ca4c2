/*
 * Holds this object at the offset from the followed transform that it had at Start, reapplying it
 * each LateUpdate.
 */
using UnityEngine;

public class FollowTransform : MonoBehaviour {
    public Transform followedTransform;
    private Vector3 relPos;

	private void Start () {
        relPos = transform.position - followedTransform.position;	
	}

	private void LateUpdate () {
        transform.position = followedTransform.position + relPos;
	}
}
