/*
 * Unity component that declares a nested Entry type and holds no fields.
 */
using UnityEngine;


public class ServerLog : MonoBehaviour
{
	public class Entry
	{
	}
}
