// Replacement for the engine's standard MouseLook asset (not to be had here): turns the view with the mouse while enabled.
using UnityEngine;

public class MouseLook : MonoBehaviour {
    public float sensitivity = 5f;

    void Update () {
        transform.eulerAngles += new Vector3(-Input.GetAxis("Mouse Y"), Input.GetAxis("Mouse X"), 0) * sensitivity;
    }
}
