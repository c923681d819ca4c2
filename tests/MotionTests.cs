/*
 * Checks the motion and visibility components on objects made straight into the host, without
 * Load. In the first Run frame each behaviour gets its Start and then its Update, and each test
 * then compares positions or angles to three decimals.
 */
using UnityEngine;
using Xunit;
using static Level;

public class MotionTests : LevelTest {
    [Fact]
    public void FollowTransformKeepsItsOffsetAfterTheFollowedObjectMoved() {
        FollowTransform follower = Make("follower", new Vector3(1, 2, 3)).AddComponent<FollowTransform>();
        GameObject followed = Make("platform", Vector3.zero);
        followed.AddComponent<LoopMover>().moveSpeed = 5;
        follower.followedTransform = followed.transform;
        // One 0.1 s frame is expected to lift the platform by 10, so the follower, offset by (1,
        // 2, 3), should reach (1, 12, 3).
        Run(1);
        Near(new Vector3(1, 12, 3), follower.transform.position);
    }

    [Fact]
    public void LoopMoverSlowsNearTheEndAndTurnsBack() {
        LoopMover mover = Make("platform", Vector3.zero).AddComponent<LoopMover>();
        mover.moveSpeed = 5;
        Run(2);
        Near(new Vector3(0, 15, 0), mover.transform.position);
        Run(5);
        Near(new Vector3(0, 19.375f / 2, 0), mover.transform.position);
    }

    [Fact]
    public void SpinnerTurnsByRotPerSecondEachFrame() {
        Spinner spinner = Make("fan", Vector3.zero).AddComponent<Spinner>();
        // Three 0.25 s frames make 0.75 s, and the expected 270 degrees about y is 0.75 times 360.
        Run(3, 0.25f);
        Near(new Vector3(0, 270, 0), spinner.transform.eulerAngles);
    }

    [Fact]
    public void RotateTowardMainCameraTurnsItsForwardToTheCamera() {
        Make("camera", new Vector3(10, 0, 10)).AddComponent<Camera>().gameObject.tag = "MainCamera";
        RotateTowardMainCamera sign = Make("sign", Vector3.zero).AddComponent<RotateTowardMainCamera>();
        Run(1);
        // The camera lies at 45 degrees between +x and +z from the sign, so the turned forward
        // axis should be (0.7071, 0, 0.7071).
        Near(new Vector3(0.7071f, 0, 0.7071f), sign.transform.rotation * new Vector3(0, 0, 1));
    }

    [Fact]
    public void HideOnMainCameraDistHidesRenderersWhileTheCameraIsFar() {
        // From 30 away the tree and the leaves under it are expected hidden, and from 19 away both
        // are expected shown again.
        GameObject cam = Make("camera", new Vector3(0, 0, 30));
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();
        GameObject tree = Make("tree", Vector3.zero);
        Renderer own = tree.AddComponent<Renderer>(), child = Make("leaves", Vector3.zero, tree.transform).AddComponent<Renderer>();
        tree.AddComponent<HideOnMainCameraDist>();
        Run(1);
        Assert.False(own.enabled || child.enabled);
        cam.transform.position = new Vector3(0, 0, 19);
        Run(1);
        Assert.True(own.enabled && child.enabled);
    }

    [Fact]
    public void HeightFogThickensBelowTheStartHeightAndClearsAbove() {
        GameObject player = Make("player", Vector3.zero);
        Camera cam = Make("camera", Vector3.zero, player.transform).AddComponent<Camera>();
        cam.backgroundColor = new Color(1, 1, 1);
        RenderSettings.fogDensity = 0.1f;
        Make("fog", Vector3.zero).AddComponent<HeightFogDensityMod>().trackedObject = player;
        Run(1);
        // The first frame at height 0 keeps density 0.1 and the white background. At -5.5 the
        // density is expected to be 0.25 and green to be 0.5, with the fog color matching the
        // background.
        player.transform.position = new Vector3(0, -5.5f, 0);
        Run(1);
        Assert.Equal(0.25f, RenderSettings.fogDensity, 4);
        Assert.Equal(0.5f, cam.backgroundColor.g, 4);
        Assert.True(RenderSettings.fogColor == cam.backgroundColor);
        player.transform.position = new Vector3(0, -30, 0);
        Run(1);
        Assert.Equal(1f, RenderSettings.fogDensity);
        // Back at -2 the density is expected to return to the starting 0.1 instead of keeping the
        // value from -30.
        player.transform.position = new Vector3(0, -2, 0);
        Run(1);
        Assert.Equal(0.1f, RenderSettings.fogDensity);
        player.transform.position = Vector3.zero;
        Run(1);
        Assert.True(cam.backgroundColor == new Color(1, 1, 1) && RenderSettings.fogColor == cam.backgroundColor);
    }
}
