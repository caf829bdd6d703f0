/*
 * Debug panel that, each time it is enabled, clears its grid and adds one text row per pool entry,
 * showing how many objects that pool created.
 */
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
    /// Lists the pool creation counts in the grid, one row each, sorted ascending.
    /// </summary>
    public void OnEnable()
    {
        SortedDictionary<string, int> creations = PoolService.InstantiateCount;
        // ToList copies the pairs so they can be re-sorted by count instead of by key.
        List<KeyValuePair<string, int>> orderd = creations.ToList();
        
        // List.Sort is not stable, so entries with equal counts may come in any order; A 3 and B 1
        // list as "B: 1" then "A: 3".
        orderd.Sort(SortByValue);

        TransformHelper.DestroyChildren(grid);
        foreach (var creation in orderd)
        {
            TransformHelper.InstantiateChild(grid, prefab).GetComponentInChildren<Text>().text = creation.Key + ": " + creation.Value;
        }
    }

    private int SortByValue(KeyValuePair<string, int> x, KeyValuePair<string, int> y)
    {
        int value = x.Value.CompareTo(y.Value);
        return value;
    }
}
