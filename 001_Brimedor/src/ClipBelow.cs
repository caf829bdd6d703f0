/*
 * On Start, writes groundPoint's world position into the _ClipPos property of each child renderer
 * material that has it; without groundPoint, nothing is set.
 */
using UnityEngine;

public class ClipBelow : MonoBehaviour
{
    public Transform Root;
    public float Offset;
    [SerializeField]
    public Transform groundPoint;
		
	private void Start()
	{
	    var rends = GetComponentsInChildren<Renderer>();

	    foreach (var rend in rends)
	    {
	        if (rend.material.HasProperty("_ClipPos"))
	        {
	            if (groundPoint != null)
	            {
	                rend.material.SetVector("_ClipPos", groundPoint.position);
	            }
	        }
	    }
	}
}
