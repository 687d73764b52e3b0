/*
 * Empty ScriptableObject subclass with a parameterless constructor and no data.
 */
using UnityEngine;

public class unitDataBaseSo : ScriptableObject {

	public unitDataBaseSo()
	{
	}
}
