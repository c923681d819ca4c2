/*
 * Thickens scene fog and tints the tracked object's child cameras as that object sinks below a
 * start height. It restores the original fog and background once the object rises above that
 * height again. Start records the scene fog density and the first camera's background color as the
 * baseline, and Update rewrites the camera colors and RenderSettings fog from a depth fraction.
 */
using UnityEngine;

public class HeightFogDensityMod : MonoBehaviour {
    public float maxDensity = 1;
    public float fogStartHeight = -1;
    public float fogMaxThicknessHeight = -10;
    public Color fogColor;
    public GameObject trackedObject;

    Camera[] affectedCameras;
    float startDensity;
    Color camBgStartColor;
    Color currentCamBgColor;

	void Start () {
        affectedCameras = trackedObject.GetComponentsInChildren<Camera>();
        startDensity = RenderSettings.fogDensity;
        // Only the first camera's color is kept, so Start needs at least one camera under the
        // tracked object.
        camBgStartColor = affectedCameras[0].backgroundColor;
	}
	
	void Update () {
        float curHeight = trackedObject.transform.position.y;
	    if (curHeight < fogStartHeight) {
            // Fraction of the way from start height to full-thickness height, clamped to 0..1;
            // with the defaults -1 and -10, a height of -5.5 gives 4.5 / 9 = 0.5.
            float p = Mathf.Clamp01((fogStartHeight - curHeight) / (fogStartHeight - fogMaxThicknessHeight));
            currentCamBgColor = Color.Lerp(camBgStartColor, fogColor, p);
            UpdateCamerasBgColor(currentCamBgColor);
            // Density grows with p squared, so p = 0.5 and maxDensity 1 give 0.25, but it never
            // falls below the starting density.
            float newDensity = maxDensity * p * p;
            newDensity = Mathf.Max(startDensity, newDensity);
            RenderSettings.fogDensity = newDensity;
            RenderSettings.fogColor = currentCamBgColor;
        } else if (currentCamBgColor != camBgStartColor) {
            currentCamBgColor = camBgStartColor;
            UpdateCamerasBgColor(currentCamBgColor);
            RenderSettings.fogDensity = startDensity;
            RenderSettings.fogColor = camBgStartColor;
        }
	}

    void UpdateCamerasBgColor(Color aColor) {
        foreach (Camera cam in affectedCameras) {
            cam.backgroundColor = aColor;
        }
    }
}
