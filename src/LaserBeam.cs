/*
 * Casts a beam from this object toward the aim transform each frame. It stretches the beam and
 * places an end light at the nearest blocking hit, and it kills a player who is closer than that
 * block.
 */
using UnityEngine;

public class LaserBeam : MonoBehaviour {
    public float maxLength = 200f;
    public Transform aimTransform;
    public Transform scaledBeamTransform;
    public Light endLight;

	void Update () {
        PlayerLogic victim = null;
        float victimDist = 5000;
        
        float lengthToCollider = maxLength;        
        // RaycastAll gives hits in no set order, so the loop keeps the smallest blocking distance
        // instead of the first hit.
        RaycastHit[] hits = Physics.RaycastAll(transform.position, aimTransform.position - transform.position, maxLength);
        foreach(RaycastHit hit in hits) {
            PlayerLogic player = hit.collider.gameObject.GetComponent<PlayerLogic>();
            if (player) {
                victim = player;
                victimDist = hit.distance;
            } else if (hit.distance < lengthToCollider) { 
                // Colliders on layer 8 and kill triggers do not stop the beam.
                if (hit.collider.gameObject.layer != 8 && !hit.collider.gameObject.GetComponent<KillPlayerOnHit>()) {
                    lengthToCollider = hit.distance; 
                }
            }
        }
        
        Vector3 scaleVec = scaledBeamTransform.localScale;
        scaleVec.z = lengthToCollider;
        scaledBeamTransform.localScale = scaleVec;
        // For a 50-unit beam, the end light goes to local z = -49.9.
        endLight.transform.localPosition = new Vector3(0, 0, 0.1f - lengthToCollider);
        // The light shows only when something blocks the beam before maxLength.
        if (lengthToCollider < maxLength) {
            endLight.enabled = true;
        } else {
            endLight.enabled = false;
        }
        
        // A player behind the blocker is shielded; victim is the last player found in the hit
        // array.
        if (victim && lengthToCollider > victimDist) {
            victim.Die();
        }
	}
}
