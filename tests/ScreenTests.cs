/*
 * Drives ScreenObject and ScreenController through the host's input sets, which hold a press for
 * one frame only. The Receiver records which activation message the crate's object received last.
 * Afterwards the tests read the screen's parent, the cursor lock, the crate's state and its hover
 * outline.
 */
using UnityEngine;
using Xunit;

// Runs on the example's level: the player rig, its screen and the crate that the screen camera sees.
public class ScreenTests : LevelTest {
    class Receiver : MonoBehaviour {
        public string last;
        void ScreenObjectActivated() { last = "activated"; }
        void ScreenObjectDeactivated() { last = "deactivated"; }
    }

    [Fact]
    public void ScreenObjectStartsActiveAndToggles() {
        Load(Level.Build);
        ScreenObject crate = Level.crate;
        crate.startActive = true;
        Receiver receiver = crate.gameObject.AddComponent<Receiver>();
        Run(1);
        Collider c = crate.activatedColliders[0];
        Rigidbody r = crate.activatedRigidbodies[0];
        Assert.True(!c.isTrigger && !r.isKinematic && r.useGravity && crate.IsActivated());
        Assert.Equal((crate.activatedMaterial, "deactivate", 1, "activated"), (crate.renderer.material, crate.hoverText.text, crate.gameObject.layer, receiver.last));
        // No frame passes here, so the toggle's effects are expected at once.
        crate.ToggleActivate();
        Assert.True(c.isTrigger && r.isKinematic && !r.useGravity);
        Assert.Equal((crate.deactivatedMaterial, "activate", 8, "deactivated"), (crate.renderer.material, crate.hoverText.text, crate.gameObject.layer, receiver.last));
    }

    [Fact]
    public void ScreenControllerRaisesAndLowersTheScreen() {
        Load(Level.Build);
        Transform screen = Level.controller.screenTransform;
        Vector3 start = screen.localPosition;
        Input.buttonsDown.Add("Toggle Screen");
        Run(1, 0.02f);
        Assert.Same(Level.controller.inFrontOfCameraTransform, screen.parent);
        Assert.True(screen.localPosition != Vector3.zero);
        Assert.False(Screen.lockCursor || Level.look.enabled);
        // The axis is cleared after one frame, and mouse look is off while the screen is up, so
        // the camera's angles are expected to stay at zero.
        Input.axes["Mouse X"] = 1;
        Run(60, 0.02f);
        Near(Vector3.zero, screen.localPosition);
        Near(Vector3.zero, Level.look.transform.eulerAngles);
        Input.buttonsDown.Add("Toggle Screen");
        Run(60, 0.02f);
        Assert.Same(Level.controller.transform, screen.parent);
        Near(start, screen.localPosition);
        Assert.True(Screen.lockCursor && Level.look.enabled);
    }

    [Fact]
    public void ScreenControllerHoversAndTouchesThroughTheRenderTextureOnlyWithThePointerOnTheScreen() {
        Load(Level.Build);
        Input.buttonsDown.Add("Toggle Screen");
        Run(1);
        // (400, 300) is the centre of the 800 by 600 screen. There the pointer is expected to
        // hover the crate, while at (0, 0) neither hover nor touch is expected to act.
        Input.mousePosition = new Vector3(400, 300, 0);
        Run(1);
        Assert.True(Level.crate.showOnHoverRenderers[0].enabled);
        Input.buttonsDown.Add("Touch Screen");
        Run(1);
        Assert.True(Level.crate.IsActivated());
        Input.mousePosition = Vector3.zero;
        Input.buttonsDown.Add("Touch Screen");
        Run(2);
        Assert.True(Level.crate.IsActivated());
        Assert.False(Level.crate.showOnHoverRenderers[0].enabled);
    }
}
