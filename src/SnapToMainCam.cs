/*
 * Makes this camera a child of the main camera and copies its projection and viewport every frame.
 * It draws one depth later without clearing, so its output layers over the main view. It also runs
 * in edit mode. In play mode it removes itself when this object has no camera, there is no main
 * camera, or this camera is the main one.
 */
using UnityEngine;

[ExecuteInEditMode]
public class SnapToMainCam : MonoBehaviour {
    Camera mainCam;
    Camera thisCam;

    void Awake() {
        mainCam = Camera.main;
        thisCam = GetComponent<Camera>();
        if (Application.isPlaying) {
            if (thisCam == null
                || mainCam == null
                || thisCam == mainCam) {
                Destroy(this);
                return;
            }
        }
        // Parenting to the main camera is what lets the zeroed local transform below follow it.
        transform.parent = mainCam.transform;
    }

    void Update() {
        if (thisCam == null || mainCam == null) {
            return;
        }
        // Clearing nothing keeps the main camera's image underneath this one.
        thisCam.clearFlags = CameraClearFlags.Nothing;
        thisCam.projectionMatrix = mainCam.projectionMatrix;
        thisCam.orthographic = mainCam.orthographic;
        thisCam.orthographicSize = mainCam.orthographicSize;
        thisCam.fieldOfView = mainCam.fieldOfView;
        thisCam.nearClipPlane = mainCam.nearClipPlane;
        thisCam.farClipPlane = mainCam.farClipPlane;
        thisCam.rect = mainCam.rect;
        // A depth one higher makes this camera render after the main camera.
        thisCam.depth = mainCam.depth + 1;
        thisCam.renderingPath = RenderingPath.Forward;
        thisCam.useOcclusionCulling = mainCam.useOcclusionCulling;
        thisCam.allowHDR = mainCam.allowHDR;
        // Resetting the local transform pins the camera to the main camera's exact pose.
        transform.localPosition = Vector3.zero;
        transform.localRotation = Quaternion.identity;
        transform.localScale = Vector3.one;
    }
}
