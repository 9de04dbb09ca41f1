/*
 * Scrolls three water texture offsets each frame by elapsed time multiplied by scrollSpeed.
 */
using UnityEngine;
[System.Serializable]
public partial class UVScroller_water : MonoBehaviour{
public float scrollSpeed;
public UVScroller_water (){
scrollSpeed  = 0.1f;
}
public virtual void  Update (){
var offset  = Time.time * scrollSpeed;
	var material  = renderer.material;
	// Horizontal offsets are half (main, height) or a quarter (foam) of the vertical one; offset 1
	// gives (0.5, 1) and (0.25, 1).
	material.SetTextureOffset("_MainTex",     new Vector2(offset * 0.5f,  offset));
	material.SetTextureOffset("_HeightTex", new Vector2(offset / 2.0f,  offset));
	material.SetTextureOffset("_FoamTex",     new Vector2(offset / 4.0f,    offset*1));
return;
}
}
