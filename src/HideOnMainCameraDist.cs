/*
 * Turns off every renderer under this object while the main camera is at least HideOnDist away,
 * and turns them back on when the camera comes closer.
 */
using UnityEngine;

public class HideOnMainCameraDist : MonoBehaviour {
    public float HideOnDist = 20f;

    Renderer[] foundRenderers;
    bool isHidden;
    
	void Start () {
        foundRenderers = GetComponentsInChildren<Renderer>();
	}

	void Update () {
	    if (Vector3.Distance(transform.position, Camera.main.transform.position) < HideOnDist) {
            // isHidden makes the renderers change only when the state flips, not on every frame.
            if (isHidden)
                SetHidden(false);
        } else {
            if (!isHidden)
                SetHidden(true);
        }
	}

    void SetHidden(bool aIsHidden) {
        foreach (Renderer renderer in foundRenderers) {
            renderer.enabled = !aIsHidden;
        }
        isHidden = aIsHidden;
    }
}
