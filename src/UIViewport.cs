using UnityEngine;

/// <summary>
/// Attach this script to a camera and give it a reference to another camera
/// to use as a source. The script will then manipulate the viewport rect
/// of the current camera to match the screen-space rectangle of the specified
/// object. This is useful for blending between different sized game views and
/// is an alternative to having a custom-sized render texture that may not fit
/// well within the required dimensions of the side panels.
/// (You can think of this script as being the inverse of UI Panel's Clipped View mode).
/// </summary>

[RequireComponent(typeof(Camera))]
[ExecuteInEditMode]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
public class UIViewport : MonoBehaviour
{
	public Camera sourceCamera;
	public Transform topLeft;
	public Transform bottomRight;
	public float fullSize = 1f;

	Camera mCam;

	private void Start ()
	{
		mCam = camera;
		if (sourceCamera == null) sourceCamera = Camera.main;
	}

	private void LateUpdate ()
	{
		if (topLeft != null && bottomRight != null)
		{
			Vector3 v0 = sourceCamera.WorldToScreenPoint(topLeft.position);
			Vector3 v1 = sourceCamera.WorldToScreenPoint(bottomRight.position);

			// Screen y grows upward, so the rect's bottom comes from bottomRight. For example, v0
			// (100,500) and v1 (300,200) on a 1000x1000 screen give a rect of (0.1, 0.2, 0.2,
			// 0.3).
			Rect rect = new Rect(v0.x / Screen.width, v1.y / Screen.height,
				(v1.x - v0.x) / Screen.width, (v0.y - v1.y) / Screen.height);

			// The orthographic size scales with the viewport's height fraction, so fullSize is the
			// size used at full screen height.
			float final = fullSize * rect.height;

			// Properties are written only when they change, since this also runs every frame in
			// the editor.
			if (rect != mCam.rect) mCam.rect = rect;
			if (mCam.orthographicSize != final) mCam.orthographicSize = final;
		}
	}
}
