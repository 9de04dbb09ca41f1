/*
 * Static helpers for snapping numbers, word-wrapping text, XML file round-trips, mouse-over tests
 * on a single collider, bounds measurement and recursive layer changes. Awake copies the inspector
 * curve into the static DEFAULT_CURVE, which stays null until an instance wakes; with several
 * instances the last one to wake wins.
 */
using System;
using System.Collections;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using UnityEngine;

[System.Serializable]
public class CSUtil : MonoBehaviour
{
	public AnimationCurve defaultCurve;
	public static AnimationCurve DEFAULT_CURVE;
	
	public virtual void Awake (  )
	{
		DEFAULT_CURVE = defaultCurve;
	}
	
	/// <summary>
	/// Snaps to the nearest multiple: RoundTo(7.3, 0.5) is 14.6, rounded to 15, times 0.5 gives
	/// 7.5; a roundVal of zero gives NaN.
	/// </summary>
	public static float RoundTo (  float val,  float roundVal  ){
		val = Mathf.Round(val / roundVal) * roundVal;
		return val;
	}
	
	/// <summary>
	/// Breaks at the last space at or before index lineLength and drops that space, or hard-cuts if
	/// there is none; each wrapped line gains a newline, but short input returns unchanged.
	/// Wrap("hello world foo", 8) gives "hello\nworld\nfoo\n".
	/// </summary>
	public static string Wrap ( string str,  int lineLength  ){
		if (str.Length <= lineLength){
			return str;
		}
		var wstr = new UnityScript.Lang.Array ();
		while (true){
			if (str.Length <= lineLength){
				wstr.Push(str);
				break;
			}
			bool wroteLine = false;
			for (int i = lineLength; i >= 0; i--){
				if (str.Substring(i, 1) == " "){
					wstr.Push(str.Substring(0, i));
					str = str.Substring(i+1);
					wroteLine = true;
					break;
				}
			}
			if (!(wroteLine)){
				int cut = Mathf.Max(lineLength, 1);
				wstr.Push(str.Substring(0, cut));
				str = str.Substring(cut);
			}
		}
		string retString = string.Empty;
		for (int i = 0; i < wstr.length; i++){
			retString += (string) wstr[i] + "\n";
		}
		return retString;
	}
	
	/// <summary>
	/// Creates the parent folder if missing, then overwrites the file at path with target's XML,
	/// typed by its runtime type.
	/// </summary>
	public static void Serialize ( string path, System.Object target  ){
		DirectoryInfo dir = new DirectoryInfo(path).Parent;
		if (!(System.IO.Directory.Exists(dir.FullName))){
			System.IO.Directory.CreateDirectory(dir.FullName);
		}
		XmlSerializer mySerializer = new XmlSerializer(target.GetType());
		Stream myFileStream = new FileStream(path, System.IO.FileMode.Create);
		mySerializer.Serialize(myFileStream, target);
		myFileStream.Close();
	}
	
	public static object Deserialize( string path, Type returnType )
	{
		XmlSerializer mySerializer = new XmlSerializer(returnType);
		using Stream myFileStream = new FileStream(path, FileMode.Open);
		XmlReaderSettings settings = new XmlReaderSettings();
		// With no resolver, external resources referenced by the XML are not fetched.
		settings.XmlResolver = null;
		object obj = mySerializer.Deserialize(XmlReader.Create(myFileStream, settings));
		myFileStream.Close();
		return obj;
	}
	
	/// <summary>
	/// Collider.Raycast tests only c, so other colliders in front of it don't block a hit.
	/// </summary>
	public static bool ColliderMouseCheck ( Collider c, float distance ){
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		RaycastHit hit = new RaycastHit();
		return c.Raycast(ray, out hit, distance);
	}
	
	public static bool ColliderMouseCheck ( Collider c, float distance, Camera cam ){
		Ray ray = cam.ScreenPointToRay(Input.mousePosition);
		RaycastHit hit = new RaycastHit();
		return c.Raycast(ray, out hit, distance);
	}
	
	/// <summary>
	/// Returns the largest bounds dimension, so bounds of (2, 5, 3) give 5; the collider is enabled
	/// briefly because a disabled one reports empty bounds.
	/// </summary>
	public static float ScaleToViewport ( GameObject item ){
		bool cachedValue = item.collider.enabled;
		item.collider.enabled = true;
		Vector3 boundsSize = item.collider.bounds.size;
		item.collider.enabled = cachedValue;
		float largestExtent = 0;
		if (boundsSize.x > largestExtent){
			 largestExtent = boundsSize.x;
		}
		if (boundsSize.y > largestExtent){
			 largestExtent = boundsSize.y;
		}
		if (boundsSize.z > largestExtent){
			 largestExtent = boundsSize.z;
		}
		return largestExtent;
	}
	
	public static void MoveToLayer ( Transform root,  int layer  ){
		root.gameObject.layer = layer;
		System.Collections.IEnumerator childEnumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(root);
		while (childEnumerator.MoveNext()){
			Transform child = ((Transform) childEnumerator.Current);
			MoveToLayer(child, layer);
			UnityScript.Lang.UnityRuntimeServices.Update(childEnumerator, child);
		}
    }
	
	public virtual void Main ()
	{
	}
}
