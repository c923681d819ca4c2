/*
 * Starts this object's audio from the shared stored time and records its position every frame.
 */
using UnityEngine;

public class ResumeLastMusicTime : MonoBehaviour {
	void Awake () {
        audio.time = MusicTimeManager.Singleton().musicTime;
        audio.Play();
	}
	
	void Update () {
        MusicTimeManager.Singleton().musicTime = audio.time;
	}
}
