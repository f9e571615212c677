/*
 * Fits this camera's viewport to the screen rectangle between two world-space corner markers seen
 * through sourceCamera, and scales its orthographic size by that rectangle's height so content
 * keeps its scale. Start caches the camera and falls back to the main camera; the attribute lets
 * it run in the editor too.
 */
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent(typeof(Camera))]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
public class UIViewport : MonoBehaviour
{
    public Camera sourceCamera;
    public Transform topLeft;
    public Transform bottomRight;
    public float fullSize = 1f;
    private Camera mCam;

    private void LateUpdate()
    {
        if ((topLeft != null) && (bottomRight != null))
        {
            Vector3 topLeftPoint = this.sourceCamera.WorldToScreenPoint(this.topLeft.position);
            Vector3 bottomRightPoint = this.sourceCamera.WorldToScreenPoint(this.bottomRight.position);
            // Corners at screen points (100, 600) and (500, 200) on a 1000 by 800 screen give x
            // 0.1, y 0.25, width 0.4, height 0.5.
            Rect rect = new Rect(topLeftPoint.x / Screen.width, bottomRightPoint.y / Screen.height, (bottomRightPoint.x - topLeftPoint.x) / Screen.width, (topLeftPoint.y - bottomRightPoint.y) / Screen.height);
            float size = this.fullSize * rect.height;
            if (rect != this.mCam.rect)
            {
                this.mCam.rect = rect;
            }
            if (this.mCam.orthographicSize != size)
            {
                this.mCam.orthographicSize = size;
            }
        }
    }

    private void Start()
    {
        this.mCam = base.GetComponent<Camera>();
        if (this.sourceCamera == null)
        {
            this.sourceCamera = Camera.main;
        }
    }
}
