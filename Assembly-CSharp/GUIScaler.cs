/*
 * Keeps a GUI object pinned to an anchor point on screen, in the editor as well as at run time,
 * through guiCamera. Update watches the screen size and calls Placement when it changes. Placement
 * measures the object's half size in pixels from its renderer bounds. It then picks a screen point
 * from the anchor, using either percentage margins or multiples of that half size, and converts
 * the point back to world space.
 */
using System;
using UnityEngine;

[Serializable]
[ExecuteInEditMode]
public class GUIScaler : MonoBehaviour
{
	public AnchorPoint anchorPoint;
	public bool useMarg = true;
	public float xPos;
	public float yPos;
	public float zOffset;
	public Vector2 ScrSize;
	public Camera guiCamera;
	public Vector2 objSize;
	public Vector3 objCenter;
	public Vector3 objExtents;
	public Vector2 marg;

	private Vector3 screenPos;

	public void Start()
	{
	}

	public void Update()
	{
		// Re-places only when the screen size changes.
		if (ScrSize != new Vector2(Screen.width, Screen.height))
			Placement();
		// The size is stored after the check, so the next frame compares against it; a stored
		// ScrSize that differs from the current screen forces a placement on the first frame.
		ScrSize = new Vector2(Screen.width, Screen.height);
	}

	public void Placement()
	{
		if (gameObject.name == "Logo")
			print(objSize.x);
		// Half the object's on-screen size, in pixels, from its bounds extents.
		objExtents = guiCamera.WorldToScreenPoint(gameObject.transform.position + renderer.bounds.extents);
		objCenter = guiCamera.WorldToScreenPoint(gameObject.transform.position);
		// For example, an extents point at x 460 and a center at x 400 give objSize.x 60.
		objSize = new Vector2(objExtents.x - objCenter.x, objExtents.y - objCenter.y);
		// xPos and yPos are percentages of screen size in margin mode, e.g. xPos 5 on a 1000-pixel
		// screen gives 50 pixels.
		marg = new Vector2(Screen.width * xPos * 0.01f, Screen.height * yPos * 0.01f);
		if (!useMarg)
		{
			// Without margins, xPos and yPos count in half-object sizes from the anchor.
			if (anchorPoint == AnchorPoint.topLeft)
				screenPos = new Vector3(xPos * objSize.x, Screen.height - yPos * objSize.y, 20 - zOffset);
			if (anchorPoint == AnchorPoint.topCenter)
				screenPos = new Vector3(Screen.width * 0.5f + xPos * objSize.x, Screen.height - yPos * objSize.y, 20 - zOffset);
			if (anchorPoint == AnchorPoint.topRight)
				screenPos = new Vector3(Screen.width - xPos * objSize.x, Screen.height - yPos * objSize.y, 20 - zOffset);
			if (anchorPoint == AnchorPoint.centerLeft)
				screenPos = new Vector3(xPos * objSize.x, Screen.height * 0.5f + yPos * objSize.y, 20 - zOffset);
			if (anchorPoint == AnchorPoint.centerRight)
				screenPos = new Vector3(Screen.width - xPos * objSize.x, Screen.height * 0.5f + yPos * objSize.y, 20 - zOffset);
			if (anchorPoint == AnchorPoint.bottomLeft)
				screenPos = new Vector3(xPos * objSize.x, yPos * objSize.y, 20 - zOffset);
			if (anchorPoint == AnchorPoint.bottomCenter)
				screenPos = new Vector3(Screen.width * 0.5f + xPos * objSize.x, yPos * objSize.y, 20 - zOffset);
			if (anchorPoint == AnchorPoint.bottomRight)
				screenPos = new Vector3(Screen.width - xPos * objSize.x, yPos * objSize.y, 20 - zOffset);
		}
		if (useMarg)
		{
			// For bottomLeft, with marg.x 50 and objSize.x 30, the center is at 80, so the
			// object's left edge lands exactly on the margin.
			if (anchorPoint == AnchorPoint.topLeft)
				screenPos = new Vector3(marg.x + objSize.x, Screen.height - marg.y - objSize.y, 20 - zOffset);
			if (anchorPoint == AnchorPoint.topCenter)
				screenPos = new Vector3(Screen.width * 0.5f + marg.x, Screen.height - marg.y - objSize.y, 20 - zOffset);
			if (anchorPoint == AnchorPoint.topRight)
				screenPos = new Vector3(Screen.width - marg.x - objSize.x, Screen.height - marg.y - objSize.y, 20 - zOffset);
			if (anchorPoint == AnchorPoint.centerLeft)
				screenPos = new Vector3(marg.x + objSize.x, Screen.height * 0.5f + marg.y, 20 - zOffset);
			if (anchorPoint == AnchorPoint.centerRight)
				screenPos = new Vector3(Screen.width - marg.x - objSize.x, Screen.height * 0.5f + marg.y, 20 - zOffset);
			if (anchorPoint == AnchorPoint.bottomLeft)
				screenPos = new Vector3(marg.x + objSize.x, marg.y + objSize.y, 20 - zOffset);
			if (anchorPoint == AnchorPoint.bottomCenter)
				screenPos = new Vector3(Screen.width * 0.5f + marg.x, marg.y + objSize.y, 20 - zOffset);
			if (anchorPoint == AnchorPoint.bottomRight)
				screenPos = new Vector3(Screen.width - marg.x - objSize.x, marg.y + objSize.y, 20 - zOffset);
		}
		// The z value of 20 - zOffset is the distance in front of guiCamera at which the point is
		// placed.
		transform.position = guiCamera.ScreenToWorldPoint(screenPos);
	}
}
