using UnityEngine;

/// <summary>
/// Positions, children and layers of transforms and game objects.
/// </summary>
public static class TransformHelper
{
    public static void SetZ(this Transform transform, float z)
    {
        Vector3 position = transform.position;
        position.z = z;
        transform.position = position;
    }

    /// <summary>
    /// Moves to the world x and y, keeping z.
    /// </summary>
    public static void SetXY(this Transform transform, Vector2 xy)
    {
        transform.position = new Vector3(xy.x, xy.y, transform.position.z);
    }

    /// <summary>
    /// An instance of the prefab under parent, keeping the prefab's world position.
    /// </summary>
    public static GameObject InstantiateChild(Transform parent, GameObject prefab)
    {
        return (GameObject)Object.Instantiate(prefab, parent, true);
    }

    public static T InstantiateChild<T>(this Transform parent, GameObject prefab)
    {
        return InstantiateChild(parent, prefab).GetComponent<T>();
    }

    /// <summary>
    /// The T on the named child (a path is allowed), or null.
    /// </summary>
    public static T FindComponent<T>(this Transform transform, string childName) where T : class
    {
        Transform child = transform.Find(childName);
        return child != null ? child.GetComponent<T>() : null;
    }

    public static void DestroyChildren(this Transform transform)
    {
        for (int i = transform.childCount - 1; i >= 0; i--)
        {
            Object.Destroy(transform.GetChild(i).gameObject);
        }
    }

    /// <summary>
    /// A new UI object named name under parent, anchored at position, on the parent's layer.
    /// </summary>
    public static GameObject CreateUIChild(Transform parent, string name, Vector2 position)
    {
        var child = new GameObject(name, typeof(RectTransform));
        child.layer = parent.gameObject.layer;
        var rectTransform = (RectTransform)child.transform;
        rectTransform.SetParent(parent, false);
        rectTransform.anchoredPosition = position;
        return child;
    }

    public static void SetLayerRecursively(this GameObject gameObject, int layer)
    {
        gameObject.layer = layer;
        foreach (Transform child in gameObject.transform)
        {
            SetLayerRecursively(child.gameObject, layer);
        }
    }
}
