/*
 * Moves the view along FollowPath objects and switches between the gameplay and cutscene cameras.
 * Awake publishes the instance in the static Controller field and makes defaultPath active, and
 * the methods that read activePath rely on that. PlayNewPath swaps the active path and carries the
 * mouse-look offset over through each path's FollowPathMouseLookModifier. Dialog methods suspend
 * mouse look and ease the view toward a target with a coroutine.
 */
using System;
using System.Collections.Generic;

using Boo.Lang.Runtime;

using UnityEngine;

[Serializable]
public class CameraController : MonoBehaviour
{
	public FollowPath defaultPath;

	public AnimationCurve nodeButtonCurve;

	public FollowPath introPath;

	public Vector3 characterOffsetFromCenter;

	private FollowPath activePath;

	private Direction pathDir;

	public Camera primaryGameCamera;

	public Camera cutsceneCamera;

	public static CameraController Controller;

	public CameraController()
	{
		characterOffsetFromCenter = new Vector3(0, 30, 0);
	}

	public void Awake()
	{
        // If several instances awake, the last one to run Awake stays in Controller.
        CameraController.Controller = this;
        activePath = defaultPath;
    }

	public void Start()
	{
		SuspendMouseLook(false);
	}

	public void PlayIntroPath()
	{
	}

	public void ToDefaultPath()
	{
		activePath = defaultPath;
		activePath.UpdatePathTime(1);
		SuspendMouseLook(true);
	}

	public void Update()
	{
		// Free rotation is applied only between tracks, so a playing path is left to control the
		// view.
		if (!activePath.GetPlayingTrack())
		{
			activePath.UpdateRotation();
		}
	}

	public void FocusView(Transform t)
	{
		((FollowPathMouseLookModifier)activePath.GetComponent(typeof(FollowPathMouseLookModifier))).SetModifierValue(Quaternion.LookRotation(t.position - Camera.main.transform.position).eulerAngles);
	}

	public void PlayNewPath(FollowPath givenPath, Direction dir, Vector3 pathFocus)
	{
		pathDir = dir;
		// The offset is read from the outgoing path before activePath is replaced, so the new path
		// starts with the same view offset.
		Vector3 mouseLookFactor = ((FollowPathMouseLookModifier)activePath.GetComponent(typeof(FollowPathMouseLookModifier))).MouseLookFactor();
		if (activePath.GetPlayingTrack())
		{
			Debug.LogWarning(RuntimeServices.op_Addition(RuntimeServices.op_Addition("Path play cancelled.  Path ", givenPath.name), " is already playing"));
			return;
		}
		activePath = givenPath;
		((FollowPathMouseLookModifier)activePath.GetComponent(typeof(FollowPathMouseLookModifier))).SetModifierValue(mouseLookFactor);
		// Forward starts at normalized time 0; any other direction starts at 1 and plays backward.
		if (dir == Direction.Forward)
		{
			activePath.SetNormalizedPathTime(0);
			activePath.PlayPath(pathFocus);
		}
		else
		{
			activePath.SetNormalizedPathTime(1);
			activePath.PlayPathReverse(pathFocus);
		}
		GUIController.Controller.metaGUIView.ShowSkip();
	}

	public void DialogOpen(Transform target)
	{
		SuspendMouseLook(true);
		// Extents are half the bounds size, so this aims a quarter of the height above the
		// position: a height of 4 gives extents.y 2, a point 1 unit up.
		Vector3 lookPoint = target.position + new Vector3(0, target.renderer.bounds.extents.y, 0) / 2;
		StartCoroutine_Auto(LookAtPoint(lookPoint));
	}

	public void DialogClosed()
	{
		SuspendMouseLook(false);
	}

	public System.Collections.IEnumerator LookAtPoint(Vector3 targetPoint)
	{
		Quaternion finalRot = Quaternion.LookRotation(targetPoint - Camera.main.transform.position);
		AnimationCurve curve = AnimationCurve.EaseInOut(0, 0, 1, 1);
		Quaternion currentRot = activePath.targetObject.transform.rotation;
		FollowPathMouseLookModifier modifier = (FollowPathMouseLookModifier)activePath.GetComponent(typeof(FollowPathMouseLookModifier));
		float counter = 0;
		// The counter adds seconds, so the ease lasts about 1.3 seconds. Each frame slerps from
		// the last result with a rising t, so the view closes in faster than a linear blend would.
		while (counter < 1.3f)
		{
			currentRot = Quaternion.Slerp(currentRot, finalRot, counter / 1.3f);
			modifier.SetModifierValue(currentRot.eulerAngles);
			counter += Time.deltaTime;
			yield return null;
		}
	}

	public void SuspendMouseLook(bool suspend)
	{
		FollowPathMouseLookModifier followPathMouseLookModifier = (FollowPathMouseLookModifier)activePath.GetComponent(typeof(FollowPathMouseLookModifier));
		followPathMouseLookModifier.SetSuspendMouseLook(suspend);
		// The pause timer runs only while mouse look is active.
		followPathMouseLookModifier.SetPauseTimer(!suspend);
	}

	public void SkipTrack()
	{
		if (GUIController.Controller.metaGUIView.runFlag)
		{
			activePath.SkipToEnd();
			GUIController.Controller.metaGUIView.HideSkip();
		}
	}

	public void ReadyCutsceneCamera()
	{
		// Swapping tags makes Camera.main resolve to the cutscene camera, which LookAtPoint and
		// FocusView read.
		primaryGameCamera.tag = "NotMainCamera";
		cutsceneCamera.tag = "MainCamera";
		cutsceneCamera.enabled = true;
		primaryGameCamera.enabled = false;
		Behaviour gameCam = primaryGameCamera.transform.Find("OffsetCamera").camera;
		gameCam.enabled = false;
		cutsceneCamera.depth = 60;
		cutsceneCamera.enabled = true;
		primaryGameCamera.enabled = false;
	}

	public void ReadyNormalCamera()
	{
		primaryGameCamera.tag = "MainCamera";
		cutsceneCamera.tag = "NotMainCamera";
		cutsceneCamera.enabled = false;
		primaryGameCamera.enabled = true;
		primaryGameCamera.transform.Find("OffsetCamera").camera.enabled = true;
		cutsceneCamera.depth = -10;
		cutsceneCamera.enabled = false;
		primaryGameCamera.enabled = true;
	}

	public void Main()
	{
	}
}
