/*
 * Checks the components that reload, change or quit the level when the player meets a trigger, and
 * the laser and music on the example level. Trigger entry is found at the start of a frame and a
 * requested load runs at its end, so a single Run(1) after a move is enough to change loads or the
 * level name.
 */
using UnityEngine;
using Xunit;

public class PlayerTests : LevelTest {
    [Fact]
    public void KillPlayerOnHitReloadsTheLevelOnlyWhenThePlayerEnters() {
        GameObject crate = null;
        PlayerLogic player = null;
        Load(() => {
            Box("spikes", new Vector3(5, 0, 0), true).AddComponent<KillPlayerOnHit>();
            crate = Box("crate", Vector3.zero);
            player = Player(new Vector3(0, 5, 0));
        });
        // The crate overlaps the spikes but is not the player, so loads stays at 1. At x 5.5 the
        // player is half a unit from the spikes' centre, inside the unit-box overlap.
        crate.transform.position = new Vector3(5, 0, 0);
        Run(1);
        Assert.Equal(1, loads);
        player.transform.position = new Vector3(5.5f, 0, 0);
        Run(1);
        Assert.Equal(2, loads);
    }

    [Fact]
    public void LoadLevelOnPlayerHitLoadsTheNamedLevel() {
        PlayerLogic player = null;
        Host.levels["Next"] = () => { };
        Load(() => {
            Box("exit", new Vector3(0, 0, 5), true).AddComponent<LoadLevelOnPlayerHit>().levelName = "Next";
            player = Player(Vector3.zero);
        });
        Run(1);
        Assert.Equal("Level", Application.loadedLevelName);
        // Unit boxes overlap when their centres are at most 1 apart on each axis, so z 5 misses
        // the exit and z 4 just touches it.
        player.transform.position = new Vector3(0, 0, 4);
        Run(1);
        Assert.Equal("Next", Application.loadedLevelName);
    }

    [Fact]
    public void PlayerLogicQuitsOnEscapeAndDieReloads() {
        PlayerLogic player = null;
        Load(() => player = Player(Vector3.zero));
        player.Die();
        Run(1);
        Assert.Equal(2, loads);
        Input.keysDown.Add(KeyCode.Escape);
        Run(1);
        Assert.True(Host.quit);
    }

    [Fact]
    public void MusicResumesAfterAReload() {
        Load(Level.Build);
        AudioSource first = Level.music;
        Run(10);
        Application.LoadLevel("Level");
        Run(1);
        Assert.NotSame(first, Level.music);
        Assert.Equal(1.1f, Level.music.time, 4);
        Assert.True(Level.music.isPlaying);
    }

    // The example's laser shoots along -z at the crate (10 ahead) and a wall (30 ahead).
    [Fact]
    public void LaserBeamStopsAtTheNearestBlockerAndKillsOnlyAPlayerInFrontOfIt() {
        Load(Level.Build);
        Light end = Level.beam.parent.GetComponent<LaserBeam>().endLight;
        Level.crate.startActive = true;
        // This puts the player 20 ahead, behind the crate, whose near face at 9.5 stops the beam;
        // once the crate is ghosted, the beam reaches the player and the level reloads.
        Level.controller.transform.position = new Vector3(20, 0, -20);
        Run(1);
        Assert.Equal(9.5f, Level.beam.localScale.z, 4);
        Assert.Equal(-9.4f, end.transform.localPosition.z, 4);
        Assert.True(end.enabled);
        Assert.Equal(1, loads);
        Level.crate.ToggleActivate();
        Run(1);
        Assert.Equal(2, loads);
    }

    [Fact]
    public void LaserBeamPassesLayer8AndHazardsAndIsUnlitWhenNothingBlocks() {
        Load(Level.Build);
        LaserBeam laser = Level.beam.parent.GetComponent<LaserBeam>();
        Box("spikes", new Vector3(20, 1, -20), true).AddComponent<KillPlayerOnHit>();
        Run(1);
        // Past the spikes 20 ahead, the wall's near face at 29.5 is expected to stop the beam;
        // capped at 25, the beam is expected to end in open air.
        Assert.Equal(29.5f, Level.beam.localScale.z, 4);
        laser.maxLength = 25;
        Run(1);
        Assert.Equal(25, Level.beam.localScale.z);
        Assert.False(laser.endLight.enabled);
    }
}
