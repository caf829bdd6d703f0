/*
 * Activates only the child at the clamped index, so 12 shows entry 9 and -3 shows entry 0.
 */
using System.Collections.Generic;
using UnityEngine;

public class Number : MonoBehaviour
{
    [SerializeField]
    private List<GameObject> numbers;

    public void Show(int integer)
    {
        integer = Mathf.Clamp(integer, 0, 9);

        for (int i = 0; i < numbers.Count; i++)
        {
            GameObject number = numbers[i];
            number.SetActive(i == integer);
        }
    }
}
