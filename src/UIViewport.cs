using UnityEngine;

/// <summary>
/// This script allows you to resize the rectangle and camera view of one camera to match the outlines of another transform (usually a UITexture).
/// </summary>

[ExecuteInEditMode]
[RequireComponent(typeof(Camera))]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
public class UIViewport : MonoBehaviour
{
	/// <summary>
	/// The source camera is the one with the content you want to see in the viewport.
	/// </summary>

	public Camera sourceCamera;

	/// <summary>
	/// Top-left corner of the texture, marking the top-left corner of the viewport.
	/// </summary>

	public Transform topLeft;

	/// <summary>
	/// Bottom-right corner of the viewport.
	/// </summary>

	public Transform bottomRight;

	/// <summary>
	/// Full camera size when the viewport covers the entire screen.
	/// </summary>

	public float fullSize = 1f;

	Camera mCam;

	void Start ()
	{
		mCam = GetComponent<Camera>();

		// Default to the main camera
		if (sourceCamera == null) sourceCamera = Camera.main;
	}

	void LateUpdate ()
	{
		if (topLeft != null && bottomRight != null)
		{
			Vector3 tl = sourceCamera.WorldToScreenPoint(topLeft.position);
			Vector3 br = sourceCamera.WorldToScreenPoint(bottomRight.position);

			// Screen space starts at the bottom-left, so br.y is the bottom edge. Each value is
			// divided by the screen size to give 0..1 viewport units, e.g. tl.x 100 on a 1000-wide
			// screen gives x 0.1.
			var rect = new Rect(tl.x / Screen.width, br.y / Screen.height,
				(br.x - tl.x) / Screen.width, (tl.y - br.y) / Screen.height);
			
			// Scales with the viewport's share of the screen height, e.g. half height halves the
			// size. This keeps world scale as on a full-screen camera.
			float size = fullSize * rect.height;

			// Assign only on change to avoid rewriting the camera every frame.
			if (rect != mCam.rect) mCam.rect = rect;
			if (mCam.orthographicSize != size) mCam.orthographicSize = size;
		}
	}
}
