/*
 * Gives the level tests shared setup and helpers. The constructor resets the host's objects, the
 * quit flag, the mouse position and the music time, and parallel runs are disabled because that
 * state is static. Load wraps a builder so that each build adds one to loads, queues the build
 * under "Level" and runs a zero-length frame, so the level exists when Load returns.
 */
using System;
using UnityEngine;
using Xunit;
using static Level;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from an empty level on the engine stand-in's shared static state.
public abstract class LevelTest {
    protected int loads;

    protected LevelTest() {
        Host.objects.Clear();
        Host.quit = false;
        Input.mousePosition = Vector3.zero;
        MusicTimeManager.Singleton().musicTime = 0;
    }

    protected void Load(Action build) {
        Host.levels["Level"] = () => { loads++; build(); };
        Application.LoadLevel("Level");
        Host.Frame(0);
    }

    protected static void Run(int frames, float deltaTime = 0.1f) {
        for (int i = 0; i < frames; i++)
            Host.Frame(deltaTime);
    }

    protected static GameObject Box(string name, Vector3 position, bool isTrigger = false) {
        GameObject o = Make(name, position, null, true);
        o.GetComponent<Collider>().isTrigger = isTrigger;
        return o;
    }

    protected static PlayerLogic Player(Vector3 position) => Box("player", position).AddComponent<PlayerLogic>();

    protected static void Near(Vector3 expected, Vector3 actual) => Assert.Equal(0, Vector3.Distance(expected, actual), 3);
}
