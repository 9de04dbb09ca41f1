/// <summary>
/// Replaces one entry in the scene's lightmap array by copying it into a list, setting the slot at
/// the given index, and assigning a rebuilt typed array back.
/// </summary>
[System.Serializable]
public class ResizeArray
{
    public ResizeArray()
    {
    }

    public static void Add(object key, object obj)
    {
        UnityEngine.LightmapData[] lightmaps;
        UnityScript.Lang.Array list;
        UnityEngine.LightmapData[] result;
        lightmaps = UnityEngine.LightmapSettings.lightmaps;
        list = new UnityScript.Lang.Array((System.Collections.IEnumerable)lightmaps);
        list[global::Boo.Lang.Runtime.RuntimeServices.UnboxInt32(key)] = obj;
        result = (UnityEngine.LightmapData[])list.ToBuiltin(typeof(UnityEngine.LightmapData));
        // The list is a separate collection, so this assignment is what makes the change take
        // effect.
        UnityEngine.LightmapSettings.lightmaps = result;
    }

    public virtual void Main()
    {
    }
}
