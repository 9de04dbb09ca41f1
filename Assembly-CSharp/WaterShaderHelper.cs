/*
 * Each frame, caps the material shader's LOD at 300 and passes a world light direction to the
 * material.
 */
using UnityEngine;
[System.Serializable]
public partial class WaterShaderHelper : MonoBehaviour{
public Transform lightDir;
public virtual void  Update (){
var material  = renderer.material;
material.shader.maximumLOD = 300;

if (lightDir != null) {
material.SetVector("_WorldLightDir", lightDir.forward);
} else {
// Without a lightDir transform, a fixed diagonal direction is used.
material.SetVector("_WorldLightDir",  new Vector3(0.7f, 0.7f, 0.0f));
}
return;
}
}
