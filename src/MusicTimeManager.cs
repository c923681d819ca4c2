/*
 * Holds one static shared instance whose musicTime field outlives scene loads.
 */
using UnityEngine;

public class MusicTimeManager  {
    private static MusicTimeManager instance = new MusicTimeManager();

    public static MusicTimeManager Singleton() {
        return instance;
    }

    public float musicTime;
}
