// The engine's part, on the UnityEngine stand-in: builds one level in code from the src/ components and runs frames.
using System;
using UnityEngine;

/// <summary>
/// Builds the example level in code and keeps handles to its parts for Main and the tests. The
/// object fields are reassigned on every build, while loads only grows, so a caller can spot a
/// reload by comparing it before and after a frame.
/// </summary>
public static class Level {
    public static ScreenController controller;
    public static MouseLook look;
    public static ScreenObject crate;
    public static Transform beam;
    public static AudioSource music;
    public static int loads;

    /// <summary>
    /// The parent is set before the local position because the parent setter keeps the world
    /// position, so the offset given afterwards is relative to the parent. With box set, the object
    /// gets a Collider, a unit cube scaled by the object's localScale.
    /// </summary>
    public static GameObject Make(string name, Vector3 localPosition, Transform parent = null, bool box = false) {
        GameObject o = new GameObject(name);
        o.transform.parent = parent;
        o.transform.localPosition = localPosition;
        if (box)
            o.AddComponent<Collider>();
        return o;
    }

    public static void Build() {
        loads++;
        GameObject rig = Make("rig", new Vector3(0, 1, 0));
        // The rig stays inactive while it is wired, so ScreenController's Awake waits until its
        // camera, screen and anchor fields are filled; SetActive(true) at the end runs it.
        rig.SetActive(false);
        controller = rig.AddComponent<ScreenController>();
        GameObject player = Make("player", Vector3.zero, rig.transform, true);
        player.transform.localScale = new Vector3(1, 2, 1);
        player.AddComponent<PlayerLogic>();
        GameObject cam = Make("Main Camera", new Vector3(0, 0.5f, 0), player.transform);
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();
        look = cam.AddComponent<MouseLook>();
        controller.inFrontOfCameraTransform = Make("in front of camera", new Vector3(0, 0, 0.5f), cam.transform).transform;
        controller.screenObject = Make("screen", new Vector3(0, -0.5f, 0.3f), rig.transform, true);
        controller.screenTransform = controller.screenObject.transform;
        controller.screenTransform.localScale = new Vector3(0.5f, 0.5f, 0.01f);
        // Turned 180 degrees about y, this camera at (20, 1, 5) looks along -z toward the crate at
        // (20, 1, -10).
        controller.screenCamera = Make("screen camera", new Vector3(20, 1, 5)).AddComponent<Camera>();
        controller.screenCamera.transform.eulerAngles = new Vector3(0, 180, 0);
        controller.screenCamera.targetTexture = new RenderTexture(256, 256, 16);
        rig.SetActive(true);

        GameObject box = Make("crate", new Vector3(20, 1, -10), null, true);
        box.AddComponent<Renderer>();
        crate = box.AddComponent<ScreenObject>();
        crate.showOnHoverRenderers = new[] { Make("crate outline", Vector3.zero, box.transform).AddComponent<Renderer>() };
        crate.activatedColliders = new[] { box.GetComponent<Collider>() };
        crate.activatedRigidbodies = new[] { box.AddComponent<Rigidbody>() };
        crate.deactivatedMaterial = new Material();
        crate.activatedMaterial = new Material();
        crate.hoverText = Make("crate text", new Vector3(0, 1, 0), box.transform).AddComponent<TextMesh>();
        crate.hoverText.gameObject.AddComponent<RotateTowardMainCamera>();

        // The aim point lies one unit along -z from (20, 1, 0), so the beam runs down the x = 20
        // line to the crate's near face 9.5 ahead and the wall's 29.5 ahead.
        LaserBeam laser = Make("laser", new Vector3(20, 1, 0)).AddComponent<LaserBeam>();
        laser.aimTransform = Make("aim", new Vector3(0, 0, -1), laser.transform).transform;
        laser.scaledBeamTransform = beam = Make("beam", Vector3.zero, laser.transform).transform;
        laser.endLight = Make("beam end", Vector3.zero, laser.transform).AddComponent<Light>();
        Make("wall", new Vector3(20, 1, -30), null, true).transform.localScale = new Vector3(4, 4, 1);

        // The spikes are a trigger at height 21 whose goalDelta points 20 down, toward the player,
        // who spans heights 0 to 2 at the origin.
        GameObject spikes = Make("falling spikes", new Vector3(0, 21, 0), null, true);
        spikes.GetComponent<Collider>().isTrigger = true;
        spikes.AddComponent<KillPlayerOnHit>();
        spikes.AddComponent<LoopMover>().goalDelta = new Vector3(0, -20, 0);
        Make("spikes shadow", new Vector3(0, 0.01f, 0)).AddComponent<FollowTransform>().followedTransform = spikes.transform;
        Make("fan", new Vector3(5, 3, 0)).AddComponent<Spinner>();
        Make("exit", new Vector3(0, 1, -20), null, true).AddComponent<LoadLevelOnPlayerHit>().levelName = "Level";
        Make("distant tree", new Vector3(0, 0, -50)).AddComponent<Renderer>().gameObject.AddComponent<HideOnMainCameraDist>();
        HeightFogDensityMod fog = Make("fog", Vector3.zero).AddComponent<HeightFogDensityMod>();
        fog.trackedObject = player;
        music = Make("music", Vector3.zero).AddComponent<AudioSource>();
        music.gameObject.AddComponent<ResumeLastMusicTime>();
    }
}

public static class Program {
    public static void Main() {
        // LoadLevel only queues the name; the zero-length frame builds the level at its end.
        Host.levels["Level"] = Level.Build;
        Application.LoadLevel("Level");
        Host.Frame(0);
        Input.mousePosition = new Vector3(Screen.width / 2, Screen.height / 2, 0);
        string last = "";
        // A press added here lasts only the next frame, because Frame clears buttons and keys at
        // its end: the screen goes up at frame 1, is touched at 20 and goes down at 30, and Escape
        // at 70 ends the loop once Host.quit is set.
        for (int frame = 1; !Host.quit; frame++) {
            if (frame == 1 || frame == 30)
                Input.buttonsDown.Add("Toggle Screen");
            if (frame == 20)
                Input.buttonsDown.Add("Touch Screen");
            if (frame == 70)
                Input.keysDown.Add(KeyCode.Escape);
            // A changed count means this frame rebuilt the level, so the status line is skipped
            // and the Level fields already point at the new objects.
            int loads = Level.loads;
            Host.Frame(0.1f);
            if (Level.loads != loads) {
                Console.WriteLine($"frame {frame}: the spikes hit the player; level reloaded, music resumes at {Level.music.time:0.0} s");
                continue;
            }
            // The screen counts as down while it is parented to the controller's own transform;
            // the line is printed only when it differs from the last frame's.
            string now = $"screen {(Level.controller.screenTransform.parent == Level.controller.transform ? "down" : "up")}, cursor {(Screen.lockCursor ? "locked" : "free")}, "
                + $"crate {(Level.crate.IsActivated() ? "solid" : "ghost")}{(Level.crate.showOnHoverRenderers[0].enabled ? " (hovered)" : "")}, beam {Level.beam.localScale.z:0.0}";
            if (now != last)
                Console.WriteLine($"frame {frame}: {now}");
            last = now;
        }
        Console.WriteLine("Escape: the game quit");
    }
}
