/*
 * Loads the scene named levelName when a collider carrying PlayerLogic enters this trigger.
 */
using UnityEngine;

public class LoadLevelOnPlayerHit : MonoBehaviour {
	public string levelName;
	
	public void OnTriggerEnter(Collider aCollider) {
        PlayerLogic pl = aCollider.GetComponent<PlayerLogic>();
        if (pl) {
            Application.LoadLevel(levelName);
        }
    }
}
