/*
 * Extension methods that change one axis of a Transform's local or world position, local or world
 * Euler rotation, or local scale, keeping the other two axes. Each reads the current vector,
 * builds a new one with the given axis replaced, and assigns it back. This is needed because these
 * properties return Vector3 copies, which can't be changed in place.
 */
using UnityEngine;

public static class CSTransform 
{
    public static void SetLocalPositionX(this Transform transform, float x) {
        Vector3 v = new Vector3(x, transform.localPosition.y, transform.localPosition.z);
        transform.localPosition = v;
    }

    public static void SetLocalPositionY(this Transform transform, float y) {
        Vector3 v = new Vector3(transform.localPosition.x, y, transform.localPosition.z);
        transform.localPosition = v;
    }

    public static void SetLocalPositionXY(this Transform transform, float x, float y) {
        Vector3 v = new Vector3(x, y, transform.localPosition.z);
        transform.localPosition = v;
    }

    public static void SetLocalPositionZ(this Transform transform, float z) {
        Vector3 v = new Vector3(transform.localPosition.x, transform.localPosition.y, z);
        transform.localPosition = v;
    }

    /// <summary>
    /// The world-space versions take the value in world coordinates, and Unity derives the local
    /// position from the parent.
    /// </summary>
    public static void SetPositionX(this Transform transform, float x) {
        Vector3 v = new Vector3(x, transform.position.y, transform.position.z);
        transform.position = v;
    }

    public static void SetPositionY(this Transform transform, float y) {
        Vector3 v = new Vector3(transform.position.x, y, transform.position.z);
        transform.position = v;
    }

    public static void SetPositionZ(this Transform transform, float z) {
        Vector3 v = new Vector3(transform.position.x, transform.position.y, z);
        transform.position = v;
    }

    /// <summary>
    /// The other two angles are read back from the stored rotation, so they can come back in a
    /// different but equivalent form, such as -90 read as 270.
    /// </summary>
    public static void SetLocalEulerAnglesX(this Transform transform, float x) {
        Vector3 v = new Vector3(x, transform.localEulerAngles.y, transform.localEulerAngles.z);
        transform.localEulerAngles = v;
    }

    public static void SetLocalEulerAnglesY(this Transform transform, float y) {
        Vector3 v = new Vector3(transform.localEulerAngles.x, y, transform.localEulerAngles.z);
        transform.localEulerAngles = v;
    }

    public static void SetLocalEulerAnglesZ(this Transform transform, float z) {
        Vector3 v = new Vector3(transform.localEulerAngles.x, transform.localEulerAngles.y, z);
        transform.localEulerAngles = v;
    }

    /// <summary>
    /// This sets the world rotation; under a rotated parent, the local angles can change on more
    /// than this one axis.
    /// </summary>
    public static void SetEulerAnglesX(this Transform transform, float x) {
        Vector3 v = new Vector3(x, transform.eulerAngles.y, transform.eulerAngles.z);
        transform.eulerAngles = v;
    }

    public static void SetEulerAnglesY(this Transform transform, float y) {
        Vector3 v = new Vector3(transform.eulerAngles.x, y, transform.eulerAngles.z);
        transform.eulerAngles = v;
    }

    public static void SetEulerAnglesZ(this Transform transform, float z) {
        Vector3 v = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, z);
        transform.eulerAngles = v;
    }

    /// <summary>
    /// There are no world-scale setters here; Unity's lossyScale is read-only.
    /// </summary>
    public static void SetLocalScaleX(this Transform transform, float x) {
        Vector3 v = new Vector3(x, transform.localScale.y, transform.localScale.z);
        transform.localScale = v;
    }
    
    public static void SetLocalScaleY(this Transform transform, float y) {
        Vector3 v = new Vector3(transform.localScale.x, y, transform.localScale.z);
        transform.localScale = v;
    }

    public static void SetLocalScaleZ(this Transform transform, float z) {
        Vector3 v = new Vector3(transform.localScale.x, transform.localScale.y, z);
        transform.localScale = v;
    }
}
