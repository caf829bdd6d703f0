using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

public class InstantiatePanel : MonoBehaviour
{
    [SerializeField]
    private GameObject prefab;

    [SerializeField]
    private Transform grid;

    /// <summary>
    /// Gets pool creation counts sorted ascending and clears the grid. The sorted list is not used
    /// after that.
    /// </summary>
    public void OnEnable()
    {
        SortedDictionary<string, int> creations = PoolService.InstantiateCount;
        List<KeyValuePair<string, int>> orderd = creations.ToList();
        
        orderd.Sort(SortByValue);

        TransformHelper.DestroyChildren(grid);
    }

    private int SortByValue(KeyValuePair<string, int> x, KeyValuePair<string, int> y)
    {
        int value = x.Value.CompareTo(y.Value);
        return value;
    }
}
