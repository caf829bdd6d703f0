/*
 * Empty PropertyAttribute that only marks serialized fields and holds no data.
 */
using UnityEngine;

public class ColorAttribute : PropertyAttribute
{

}
