/*
 * Loads a prefab from Resources/Prefabs, instantiates it under a parent and names it, logging and
 * returning null on failure.
 */
using UnityEngine;

public class Util
{
    public static GameObject Create(GameObject parent, string prefabName, string objectName = "")
    {
        var prefab = Resources.Load<GameObject>("Prefabs/" + prefabName);
        if (prefab == null)
        {
            Debug.Log("Util.Create(): Resources.Load() Error: " + prefabName);
            return null;
        }

        var obj = GameObject.Instantiate(prefab);
        if (obj == null)
        {
            Debug.Log("Util.Create(): GameObject.Instantiate() Instantiate Error: " + prefabName);
            return null;
        }

        // An empty name strips the "(Clone)" suffix Instantiate appends, so "Enemy(Clone)" becomes
        // "Enemy".
        if (objectName != string.Empty)
            obj.name = objectName;
        else
            obj.name = obj.name.Replace("(Clone)", string.Empty);
        // Passing false keeps the prefab's local transform values under the new parent.
        obj.transform.SetParent(parent.transform, false);

        return obj;
    }
}
