/*
 * Fits the attached camera's viewport to a 16:9 or 3:2 scene, whichever is nearer the screen's
 * aspect ratio, with black bars filling the rest, then calls UILayoutTools.UpdatePropertys once.
 */
using UnityEngine;

[ExecuteInEditMode]
public class GameMainCamera : MonoBehaviour
{

    private void Awake()
    {
        // set camera's size
        float screenAspectRatio = ((float)Screen.width) / Screen.height;
        // A 4:3 screen (1.333) is 0.167 from 1.5 but 0.444 from 1.778, so 3:2 is chosen.
        float sceneAspectRatio = Mathf.Abs(screenAspectRatio - 16.0f / 9) < Mathf.Abs(screenAspectRatio - 1.5f) ? (16.0f / 9) : 1.5f;
        float sceneScaleFactor = screenAspectRatio / sceneAspectRatio;

        Camera cam = GetComponent<Camera>();
        if (sceneScaleFactor < 1)
        {
            //black region on top and bottom
            Rect camRect = cam.rect;
            camRect.width = 1;
            // For 4:3, the factor is 1.333/1.5 = 0.889, so height is 0.889 and y is (1 - 0.889) /
            // 2 = 0.056, centring the view.
            camRect.height = sceneScaleFactor;
            camRect.x = 0;
            camRect.y = (1 - sceneScaleFactor) / 2;
            cam.rect = camRect;
        }
        else
        {
            // black region on left and right
            float cameraWidth = 1 / sceneScaleFactor;
            Rect camRect = cam.rect;
            camRect.width = cameraWidth;
            camRect.height = 1;
            camRect.x = (1 - cameraWidth) / 2;
            camRect.y = 0;
            cam.rect = camRect;
        }
        UILayoutTools.UpdatePropertys();
        if (!Application.isEditor)
        {
            // The component is removed after sizing in builds but kept in the editor.
            DestroyObject(this);
        }
    }

    private void Update()
    {
    }

}
