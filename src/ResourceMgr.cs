using UnityEngine;

/// <summary>
/// Loads the prefabs under Resources/UIPrefab and the JSON text assets.
/// </summary>
public class ResourceMgr : SingleClass<ResourceMgr>
{
    /// <summary>
    /// Instantiates "UIPrefab/" + type + "/" + group + "/" + name (no group folder when group is
    /// empty) and returns the new object, named as the prefab so that it can be found by that name.
    /// </summary>
    public GameObject LoadResource(ResourseType type, string name, string group)
    {
        string path = "UIPrefab/" + type.ToString() + "/" + (string.IsNullOrEmpty(group) ? "" : group + "/") + name;
        GameObject prefab = Resources.Load(path) as GameObject;
        if (prefab == null)
        {
            Debug.LogError("Missing prefab " + path);
            return null;
        }
        GameObject go = Object.Instantiate(prefab);
        go.name = prefab.name;
        return go;
    }

    public string LoadJson(string fileName)
    {
        TextAsset text = Resources.Load(fileName, typeof(TextAsset)) as TextAsset;
        return text == null ? null : text.text;
    }
}
