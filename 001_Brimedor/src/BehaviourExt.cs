/*
 * Caches the component's Transform and GameObject so repeated reads hit a field. Awake fills both;
 * the getters also fill them lazily, which covers reads before Awake or a subclass Awake that
 * skips base.
 */
using UnityEngine;

/// <summary>
/// MonoBehaviour with its Transform and GameObject cached on first use, and its object's name.
/// </summary>
public class BehaviourExt : MonoBehaviour
{
    private Transform cachedTransform;
    private GameObject cachedGameObject;

    public Transform Transform
    {
        get
        {
            if (cachedTransform == null)
            {
                cachedTransform = transform;
            }
            return cachedTransform;
        }
    }

    public GameObject GameObject
    {
        get
        {
            if (cachedGameObject == null)
            {
                cachedGameObject = gameObject;
            }
            return cachedGameObject;
        }
    }

    /// <summary>
    /// Null when the object has a plain Transform rather than a RectTransform.
    /// </summary>
    public RectTransform RectTransform { get { return Transform as RectTransform; } }

    public string Name { get { return name; } }

    public virtual void Awake()
    {
        cachedTransform = transform;
        cachedGameObject = gameObject;
    }
}
