/*
 * Moves the main camera along a path made from this object's child transforms. In Update, a timer
 * runs forward or backward over animationLength seconds. Each frame the normalized time goes
 * through the speed curve into iTween's point-on-path, and any linked FollowPath gets the same
 * time. The camera's rotation eases toward the mouse-look angles held by a
 * FollowPathMouseLookModifier on the same object. Starting playback also runs a coroutine that
 * first turns the view toward a given end point. Awake must run before any rotation update, since
 * it caches the modifier and a helper object.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
[AddComponentMenu("SelraRen/Follow Path")]
public class FollowPath : MonoBehaviour
{
	public string pathName = "default";
	public GameObject targetObject;
	public Transform[] path;
	/// <summary>
	/// Another FollowPath that is handed this path's normalized time every frame through
	/// UpdatePathTime, so both advance in step.
	/// </summary>
	public FollowPath focusObject;
	public float animationLength = 1f;
	public bool previewPath;
	public bool looping;
	/// <summary>
	/// Maps normalized time to progress along the path; the default eases in and out, so the camera
	/// starts and ends slowly.
	/// </summary>
	[HideInInspector] public AnimationCurve speed = AnimationCurve.EaseInOut(0f, 0f, 1f, 1f);
	[HideInInspector] public AnimationCurve roll = AnimationCurve.Linear(0f, 0f, 1f, 0f);
	/// <summary>
	/// Set by MakePathPoints; until then UpdatePointOnPath leaves the target where it is.
	/// </summary>
	[HideInInspector] public bool pathSet;

	private FollowPathMouseLookModifier mouseLookModifier;
	private Vector3 mouseLookRotation;
	private Quaternion newRotation;
	/// <summary>
	/// Normalized position along the path, playModeTimer divided by animationLength.
	/// </summary>
	private float pathTime;
	private bool playingTrack;
	private bool playingTrackReverse;
	private float playModeTimer;
	private bool slave;
	/// <summary>
	/// Scratch object created in Awake; UpdateRotation uses it to turn Euler angles into a forward
	/// vector without touching the camera.
	/// </summary>
	private GameObject tempObject;
	private Transform focusPoint;

	public void Awake()
	{
		mouseLookModifier = (FollowPathMouseLookModifier)GetComponent(typeof(FollowPathMouseLookModifier));
		// Always drives the main camera, replacing any targetObject set in the Inspector.
		targetObject = Camera.main.gameObject;
		tempObject = new GameObject();
	}

	public void Start()
	{
		if (Application.isPlaying)
			SetRenderersToFalse();
	}

	public void Update()
	{
		if (playingTrack)
		{
			// With animationLength 4, after 2 seconds pathTime is 0.5; playback stops once the
			// timer reaches 4, so the last frame can land slightly past 1.
			playModeTimer += Time.deltaTime;
			pathTime = playModeTimer / animationLength;
			UpdatePointOnPath();
			UpdateRotation();
			if (playModeTimer >= animationLength)
				StopPath();
		}
		else if (playingTrackReverse)
		{
			playModeTimer -= Time.deltaTime;
			pathTime = playModeTimer / animationLength;
			UpdatePointOnPath();
			UpdateRotation();
			if (playModeTimer <= 0f)
				StopPath();
		}
	}

	public void UpdatePointOnPath()
	{
		// Clamped to 0.1 seconds so the divisions in Update never use a zero or tiny length.
		if (animationLength < 0.1f)
			animationLength = 0.1f;
		if (focusObject)
			focusObject.UpdatePathTime(pathTime);
		if (pathSet && targetObject)
		{
			// The speed curve reshapes linear time first; iTween.PointOnPath takes a 0 to 1
			// fraction along the curve through the path transforms.
			targetObject.transform.position = iTween.PointOnPath(path, speed.Evaluate(pathTime));
		}
	}

	public void UpdateRotation()
	{
		tempObject.transform.position = targetObject.transform.position;
		tempObject.transform.rotation = targetObject.transform.rotation;
		// Replaces the copied rotation with the mouse-look angles, so forward.y below shows the
		// requested pitch.
		tempObject.transform.eulerAngles = mouseLookModifier.MouseLookFactor();
		float normalizedVerticalTilt = GameController.Controller.normalizedVerticalTilt;
		mouseLookRotation = tempObject.transform.eulerAngles;
		// If the requested pitch tips the forward vector past the tilt limit up or down, the
		// camera's current pitch is kept instead; with a limit of 0.5, a forward.y of 0.6 is
		// rejected.
		if (tempObject.transform.forward.y > normalizedVerticalTilt || tempObject.transform.forward.y < normalizedVerticalTilt * -1)
			mouseLookRotation.x = targetObject.transform.eulerAngles.x;
		// Written back before roll is zeroed, so the modifier keeps the clamped pitch for the next
		// frame.
		mouseLookModifier.SetModifierValue(mouseLookRotation);
		mouseLookRotation.z = 0;
		// Slerping by deltaTime times howResponsive eases toward the target; a product of 1 or
		// more snaps there in one frame.
		newRotation = Quaternion.Slerp(targetObject.transform.rotation, Quaternion.Euler(mouseLookRotation),
			Time.deltaTime * mouseLookModifier.howResponsive);
		targetObject.transform.rotation = newRotation;
	}

	public IEnumerator LookToEnd(Vector3 end)
	{
		mouseLookModifier.SetSuspendMouseLook(true);
		// Flattening the end point to the camera's height keeps the turn horizontal.
		end.y = targetObject.transform.position.y;

		AnimationCurve curve = AnimationCurve.EaseInOut(0f, 0f, 1f, 1f);
		Quaternion finalRot = Quaternion.LookRotation(end - targetObject.transform.position);
		// The turn takes the configured align time, but never longer than the path itself.
		float counterLimit = GameController.Controller.alignCameraToPathTime;
		if (counterLimit > animationLength)
			counterLimit = animationLength;
		float counter = 0f;
		Quaternion currentRot = targetObject.transform.rotation;
		while (counter < counterLimit)
		{
			// Slerping from the already-moved rotation with a growing fraction speeds the turn up
			// toward the end.
			currentRot = Quaternion.Slerp(currentRot, finalRot, counter / counterLimit);
			// The angles go through the modifier, which UpdateRotation applies, while mouse input
			// is suspended.
			mouseLookModifier.SetModifierValue(currentRot.eulerAngles);
			counter += Time.deltaTime;
			yield return null;
		}
		mouseLookModifier.SetSuspendMouseLook(false);
	}

	public void MakePathPoints()
	{
		UnityScript.Lang.Array array = new UnityScript.Lang.Array();
		int i = 0;
		// Each direct child's transform, in hierarchy order, becomes a path point.
		IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(transform);
		while (enumerator.MoveNext())
		{
			object current = enumerator.Current;
			array.Push(UnityRuntimeServices.GetProperty(current, "transform"));
			UnityRuntimeServices.Update(enumerator, current);
			i++;
		}
		// With no children the path holds only this object's own transform.
		if (i == 0)
			array.Push(transform);
		path = (Transform[])array.ToBuiltin(typeof(Transform));
		pathSet = true;
	}

	public void UpdatePathTime(float pt)
	{
		pathTime = pt;
		UpdatePointOnPath();
	}

	public void SkipToEnd()
	{
		if (playingTrack)
			playModeTimer = Mathf.Max(playModeTimer, animationLength - 1);
		else if (playingTrackReverse)
			playModeTimer = Mathf.Min(playModeTimer, 1);
	}

	public void SetNormalizedPathTime(float time)
	{
		pathTime = time;
	}

	public bool IsSlave()
	{
		return slave;
	}

	public void SetToSlave()
	{
		slave = true;
	}

	public void SynchFocusObjectTime()
	{
		focusObject.animationLength = animationLength;
	}

	public void SynchFocusObjectCurve()
	{
		focusObject.speed = speed;
	}

	public void PlayPath(Vector3 end)
	{
		StartCoroutine(LookToEnd(end));
		playingTrack = true;
		// Resumes from the current pathTime rather than restarting at zero.
		playModeTimer = pathTime * animationLength;
	}

	public void PlayPathReverse(Vector3 end)
	{
		StartCoroutine(LookToEnd(end));
		playingTrackReverse = true;
		playModeTimer = pathTime * animationLength;
	}

	public void StopPath()
	{
		playingTrack = false;
		playingTrackReverse = false;
	}

	public void OnDrawGizmos()
	{
		if (previewPath)
		{
			// Any destroyed point triggers a rebuild from the children before drawing.
			for (int i = 0; i < path.Length; i++)
			{
				if (path[i] == null)
				{
					MakePathPoints();
					break;
				}
			}
			iTween.DrawPath(path);
		}
	}

	public void AddSpeedKeyFrame()
	{
		// Adds a key at the current time with the curve's present value, so the shape is unchanged
		// until the key is edited.
		speed.AddKey(pathTime, speed.Evaluate(pathTime));
	}

	public void AddRollKeyFrame()
	{
		roll.AddKey(pathTime, roll.Evaluate(pathTime));
	}

	public bool GetPlayingTrack()
	{
		return playingTrack;
	}

	public void SetRenderersToFalse()
	{
		// Hides the path markers at play time; every path point needs a renderer here.
		foreach (Transform point in path)
		{
			if (point.renderer.enabled)
				point.renderer.enabled = false;
		}
		if (renderer)
			renderer.enabled = false;
		if (targetObject && targetObject.renderer)
			targetObject.renderer.enabled = false;
	}
}
