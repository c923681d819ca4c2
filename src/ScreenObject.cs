/*
 * Switches a set of colliders and rigidbodies between a solid state with gravity and a kinematic,
 * trigger-only state. It also swaps the material, hover text and layer to match. Hover works by
 * deadline: each UpdateHover call moves the unhover time 0.1 seconds ahead, and Update hides the
 * hover renderers once the calls stop.
 */
using UnityEngine;

public class ScreenObject : MonoBehaviour {
    public Renderer[] showOnHoverRenderers;
    public Collider[] activatedColliders;
    public Rigidbody[] activatedRigidbodies;
    public Material deactivatedMaterial, activatedMaterial;
    public TextMesh hoverText;
    public bool startActive;

    bool isHovered, isActivated;
    float unhoverTime;

    // Use this for initialization
    void Start () {
        // -5000 marks that no unhover is pending, because Update acts only on non-negative times.
        unhoverTime = -5000;
        Unhover();
        if (startActive)
            Activate();
        else
            Deactivate();
    }
	// Update is called once per frame
	void Update () {
	    if (unhoverTime >= 0 && Time.time > unhoverTime) {
            Unhover();
        }
	}

    public void ToggleActivate() {
        if (!isActivated)
            Activate();
        else
            Deactivate();
    }

    void Activate() {
        foreach (Collider c in activatedColliders) {
            c.isTrigger = false;
        }
        foreach (Rigidbody r in activatedRigidbodies) {
            r.isKinematic = false;
            r.useGravity = true;
        }
        renderer.material = activatedMaterial;
        hoverText.text = "deactivate";
        isActivated = true;
        gameObject.layer = 1;
        // Lets other components on this object react; no receiver is required.
        SendMessage("ScreenObjectActivated", SendMessageOptions.DontRequireReceiver);
    }

    void Deactivate() {
        foreach (Collider c in activatedColliders) {
            c.isTrigger = true;
        }
        foreach (Rigidbody r in activatedRigidbodies) {
            r.isKinematic = true;
            r.useGravity = false;
        }
        renderer.material = deactivatedMaterial;
        hoverText.text = "activate";
        isActivated = false;
        // LaserBeam ignores layer 8, so only activated objects block its beam.
        gameObject.layer = 8;
        SendMessage("ScreenObjectDeactivated", SendMessageOptions.DontRequireReceiver);
    }

    public void UpdateHover() {
        if (!isHovered) {
            foreach (Renderer rend in showOnHoverRenderers) {
                rend.enabled = true;
            }
            isHovered = true;
        }
        // Must be called every frame while hovered, or Update hides the renderers about 0.1
        // seconds later.
        unhoverTime = Time.time + 0.1f;
    }

    void Unhover() {
        foreach (Renderer rend in showOnHoverRenderers) {
            rend.enabled = false;
        }
        isHovered = false;
        unhoverTime = -5000;
    }

    public bool IsActivated() {
        return isActivated;
    }
}
