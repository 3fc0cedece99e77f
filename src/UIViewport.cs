/*
 * Each LateUpdate, projects the two corner transforms to screen pixels through the source camera,
 * divides by the screen size to get a normalized viewport rect, and sets orthographic size to
 * fullSize times its height.
 */
using UnityEngine;

/// <summary>
/// Restricts this camera's rendering to the part of the screen that lies between two corner transforms,
/// as seen through the source camera, and scales its orthographic size to match.
/// </summary>

[ExecuteInEditMode]
[RequireComponent(typeof(Camera))]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
public class UIViewport : MonoBehaviour
{
	public Camera sourceCamera;
	public Transform topLeft;
	public Transform bottomRight;
	public float fullSize = 1f;

	Camera mCam;

	void Start()
	{	
		mCam = GetComponent<Camera>();
		if (sourceCamera == null) sourceCamera = Camera.main;

	}

	void LateUpdate()
	{
		if (topLeft != null && bottomRight != null)
		{
			Vector3 tl = sourceCamera.WorldToScreenPoint(topLeft.position);
			Vector3 br = sourceCamera.WorldToScreenPoint(bottomRight.position);

			// Screen y grows upward, so the bottom-right corner gives the rect's bottom; for
			// example, a 1000x500 screen with tl (100,400) and br (600,100) gives (0.1, 0.2, 0.5,
			// 0.6).
			var pos = new Rect(tl.x / Screen.width, br.y / Screen.height,(br.x - tl.x) / Screen.width,(tl.y - br.y) / Screen.height);
			var scale = fullSize * pos.height;
			
			// Update the camera's viewport rectangle
			if (pos != mCam.rect) mCam.rect = pos;
			
			// Update the camera's size
			if (mCam.orthographicSize != scale) mCam.orthographicSize = scale;
		}
	}
}
