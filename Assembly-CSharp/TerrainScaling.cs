using UnityEngine;

/// <summary>
/// Adjusts the active terrain's detail density in steps between a minimum and a maximum.
/// </summary>
public class TerrainScaling : MonoBehaviour {

	public int minMeshTrees = 10;
	public int maxMeshTrees = 50;
	public int meshTreesSteps = 5;
	public float minDetailDensity = 0.2f;
	public float maxDetailDensity = 1;
	public float detailDensitySteps = 0.2f;
	
	Terrain terrain;
	
	// Use this for initialization
	public void Start () {
		terrain = Terrain.activeTerrain;
		// Every session starts at the lowest density.
		terrain.detailObjectDensity = minDetailDensity;
	}
	
    /// <summary>
    /// With the defaults, 0.2 climbs to 0.4, 0.6, 0.8 and 1. At 1 the clamp keeps it at 1.
    /// </summary>
    public void IncreaseQuality() {
        terrain.detailObjectDensity = 
			Mathf.Clamp(terrain.detailObjectDensity + detailDensitySteps, 
				minDetailDensity, maxDetailDensity);
	}
	
	/// <summary>
	/// Clamped at minDetailDensity, so repeated calls at 0.2 stay at 0.2.
	/// </summary>
	public void DecreaseQuality () {
        terrain.detailObjectDensity = 
			Mathf.Clamp(terrain.detailObjectDensity - detailDensitySteps, 
				minDetailDensity, maxDetailDensity);
	}
	
}
