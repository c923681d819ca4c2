/*
 * Calls Die on any PlayerLogic whose collider enters this trigger.
 */
using UnityEngine;

public class KillPlayerOnHit : MonoBehaviour {
	public void OnTriggerEnter(Collider aCollider) {
        PlayerLogic pl = aCollider.GetComponent<PlayerLogic>();
        if (pl) {
            pl.Die();
        }
    }
}
