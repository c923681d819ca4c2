/*
 * Escape quits the application, and Die reloads the scene that is currently loaded.
 */
using UnityEngine;

public class PlayerLogic : MonoBehaviour {
    void Start () {
	
	}
	
	void Update () {
	    if (Input.GetKeyDown(KeyCode.Escape)) {
            Application.Quit();
        }
	}

    public void Die() {
        Application.LoadLevel(Application.loadedLevelName);
    }
}
