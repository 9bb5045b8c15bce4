/*
 * Helpers for creating a named GameObject under a parent and for reparenting an object. The object
 * then gets either a reset local pose (zero position, identity rotation, unit scale) or the local
 * pose it had before.
 */
using UnityEngine;

public class Utility
{
    public static void ClearLocalTransform(Transform t)
    {
        t.localPosition = Vector3.zero;
        t.localRotation = Quaternion.identity;
        t.localScale = Vector3.one;
    }

    public static GameObject CreateObject(string name, Transform parent)
    {
        return CreateObject(name, parent, true);
    }

    public static GameObject CreateObject(string name, Transform parent, bool bClearForm)
    {
        var obj = new GameObject(name);
        SetParent(obj, parent, bClearForm);

        return obj;
    }

    public static void SetParent(GameObject obj, Transform parent, bool bClearLocalTransform)
    {
        Vector3 pos = obj.transform.localPosition;
        Quaternion rot = obj.transform.localRotation;
        Vector3 s = obj.transform.localScale;

        // Setting parent keeps the world pose by rewriting the local values, so the else branch
        // puts the saved local values back.
        obj.transform.parent = parent;

        if (bClearLocalTransform)
        {
            ClearLocalTransform(obj.transform);
        }
        else
        {
            obj.transform.localPosition = pos;
            obj.transform.localRotation = rot;
            obj.transform.localScale = s;
        }
    }
}
