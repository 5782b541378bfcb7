/*
 * Captures the current screen into a texture shown on photoPlane, then switches to poseCamera and
 * hides the other cameras. Before the capture, the plane is widened by the screen aspect ratio.
 */
using UnityEngine;
using System.Collections;

public class Camerist : MonoBehaviour {

    public GameObject otherCameras;
    public Camera poseCamera;
    public Renderer photoPlane;

    private Texture2D tex;
    private bool hasBaseScale = false;
    private Vector3 baseScale;

    public void takePhoto()
    {
        float ratio = (float)Screen.width / (float)Screen.height;
        // The original scale is recorded once, so repeated photos scale from it instead of
        // compounding.
        if (!hasBaseScale)
        {
            baseScale = photoPlane.transform.localScale;
            hasBaseScale = true;
        }
        Vector3 scale = baseScale;
        photoPlane.transform.localScale = new Vector3(scale.x * ratio, scale.y, scale.z);
        StartCoroutine(screenShot());
    }
    private IEnumerator screenShot()
    {
        int width = Screen.width;
        int height = Screen.height;
        // Waiting for the end of the frame lets rendering finish before ReadPixels copies the full
        // screen.
        yield return new WaitForEndOfFrame();
        tex = new Texture2D(width, height, TextureFormat.RGB24, false);
        tex.ReadPixels(new Rect(0, 0, width, height), 0, 0);
        tex.Apply();

        photoPlane.material.mainTexture = tex;

        poseCamera.enabled = true;
        otherCameras.SetActive(false);
    }

    public void clearTex()
    {
        if (tex != null)
        {
            Destroy(tex);
        }
    }
}
