/*
 * Lets the player raise a screen in front of the camera and use the mouse on objects that a second
 * camera renders onto that screen's texture. Raising the screen reparents it, unlocks the cursor
 * and disables child MouseLook components, and lowering it reverses all three. Update handles
 * input first and then eases the screen toward its target pose. Awake must record the screen's
 * starting local pose before any toggle happens.
 */
using UnityEngine;

public class ScreenController : MonoBehaviour {
    public Transform inFrontOfCameraTransform;
    public Transform screenTransform;
    public Camera screenCamera;
    public GameObject screenObject;
    public float screenWidth = 0.5f;
    public float screenHeight = 0.5f;

    MouseLook[] mouseLooks;
    bool screenIsUp;

    /// <summary>
    /// The pose the screen is easing toward; None means it is at rest.
    /// </summary>
    ScreenMoveState moveState;
    Vector3 screenStartLocalPos;
    Quaternion screenStartLocalRot;

    enum ScreenMoveState {
        None,
        TowardCamera,
        TowardOriginalPos,
    };

	void Awake () {
        screenIsUp = false;
        // Captured while the screen is under its original parent; TowardOriginalPos returns to
        // this pose.
        screenStartLocalPos = screenTransform.localPosition;
        screenStartLocalRot = screenTransform.localRotation;
        moveState = ScreenMoveState.None;
	}
	
	void Start () {
        mouseLooks = GetComponentsInChildren<MouseLook>();
        Screen.lockCursor = true;
    }
	
	void Update () {
        HandleInputs();

        UpdateScreenMovement();
    }

    void HandleInputs() {
        if (Input.GetButtonDown("Toggle Screen")) {
            ToggleScreen();
        }

        // Hover and touch are checked only while the screen is up, and a frame with a touch skips
        // the hover update.
        if (screenIsUp) {
            if (Input.GetButtonDown("Touch Screen")) {
                TouchScreen();
            } else {
                HoverScreen();
            }
        }
    }

    void UpdateScreenMovement() {
        if (moveState != ScreenMoveState.None) {
            Vector3 endLocalPos;
            Quaternion endLocalRot;
            if (moveState == ScreenMoveState.TowardCamera) {
                // Zero and identity are relative to the new parent, so the screen ends exactly on
                // inFrontOfCameraTransform.
                endLocalPos = Vector3.zero;
                endLocalRot = Quaternion.identity;
            } else {
                endLocalPos = screenStartLocalPos;
                endLocalRot = screenStartLocalRot;
            }

            // Each frame covers ten times the frame time of the remaining gap, about 17% at 60
            // fps; Lerp clamps p above 1, so a very slow frame just snaps.
            float p = Time.deltaTime * 10;
            Vector3 nextLocalPos = Vector3.Lerp(screenTransform.localPosition, endLocalPos, p);
            Quaternion nextLocalRot = Quaternion.Lerp(screenTransform.localRotation, endLocalRot, p);

            // Only position distance is checked, so the rotation is snapped together with the
            // position when the 0.01 threshold is met.
            if (Vector3.Distance(nextLocalPos, endLocalPos) < 0.01f) {
                screenTransform.localPosition = endLocalPos;
                screenTransform.localRotation = endLocalRot;
                moveState = ScreenMoveState.None;
            } else {
                screenTransform.localPosition = nextLocalPos;
                screenTransform.localRotation = nextLocalRot;
            }
        }
    }

    void ToggleScreen() {
        screenIsUp = !screenIsUp;

        if (screenIsUp) {
            // Setting parent keeps the world pose, so the screen eases from where it was into the
            // new local target.
            screenTransform.parent = inFrontOfCameraTransform;
            moveState = ScreenMoveState.TowardCamera;

            Screen.lockCursor = false;
            foreach (MouseLook ml in mouseLooks) {
                ml.enabled = false;
            }
        } else {
            screenTransform.parent = transform;
            moveState = ScreenMoveState.TowardOriginalPos;

            Screen.lockCursor = true;
            foreach (MouseLook ml in mouseLooks)
                ml.enabled = true;
        }
    }

    void TouchScreen() {
        ScreenObject so = HoveredScreenObject();
        if (so) {
            so.ToggleActivate();
        }
    }

    void HoverScreen() {
        ScreenObject so = HoveredScreenObject();
        if (so) {
            so.UpdateHover();
        }
    }

    /// <summary>
    /// Finds the ScreenObject under the cursor in two stages. First, a ray from the main camera
    /// through the cursor hits the screen mesh. That hit is then mapped to a pixel on the screen
    /// camera's target texture, and a second ray goes from the screen camera into its own scene.
    /// </summary>
    ScreenObject HoveredScreenObject() {
        ScreenObject ret = null;

        Vector3 mousePos = Input.mousePosition;
        // The first ray runs from the near clip plane out to the screen's distance from the main
        // camera, so colliders beyond the screen are not reached.
        float camDepth = Vector3.Distance(Camera.main.transform.position, screenTransform.position);
        Vector3 mainCamPoint = Camera.main.ScreenToWorldPoint(new Vector3(mousePos.x, mousePos.y, Camera.main.nearClipPlane));
        Vector3 screenParentPoint = Camera.main.ScreenToWorldPoint(new Vector3(mousePos.x, mousePos.y, camDepth));
        Vector3 fwd1 = screenParentPoint - mainCamPoint;
        RaycastHit cameraHit;
        if (Physics.Raycast(mainCamPoint, fwd1.normalized, out cameraHit, fwd1.magnitude)) {
            if (cameraHit.collider.gameObject == screenObject) {
                Vector3 screenHitPoint = screenTransform.InverseTransformPoint(cameraHit.point);
                // Turns local hit coordinates into 0..1 fractions, treating the screen as centered
                // on its pivot; with width 0.5, local x 0.125 gives (0.125 + 0.25) / 0.5 = 0.75.
                float scrXp = (screenHitPoint.x + screenWidth / 2) / screenWidth;
                float scrYp = (screenHitPoint.y + screenHeight / 2) / screenHeight;

                // The fractions are scaled to the render texture size, so 0.75 on a 512-wide
                // texture becomes pixel 384.
                Vector3 rayCloseScreenPoint = new Vector3(screenCamera.targetTexture.width * scrXp, screenCamera.targetTexture.height * scrYp, screenCamera.nearClipPlane);
                Vector3 screenCloseVec = screenCamera.ScreenToWorldPoint(rayCloseScreenPoint);
                // The same pixel at depth 100 gives a far point, so the second ray follows the
                // screen camera's view ray through that pixel.
                rayCloseScreenPoint.z = 100;
                Vector3 screenFarVec = screenCamera.ScreenToWorldPoint(rayCloseScreenPoint);
                Vector3 screenDir = screenFarVec - screenCloseVec;
                RaycastHit screenHit;
                // The second ray has no length limit; the nearest collider decides the result, and
                // null is returned if it has no ScreenObject.
                if (Physics.Raycast(screenCloseVec, screenDir, out screenHit)) {
                    ret = screenHit.collider.gameObject.GetComponent<ScreenObject>();
                }
            }
        }

        return ret;
    }

}
