// Stands in for the iTween Visual Path Editor's iTweenPath component: a named list of path nodes.
using System;
using System.Collections.Generic;
using UnityEngine;

public class iTweenPath : MonoBehaviour
{
	public string pathName = "";
	public List<Vector3> nodes = new List<Vector3>();

	// The nodes of the first active path of that name (case ignored), or null.
	public static Vector3[] GetPath(string requestedName)
	{
		foreach (iTweenPath path in FindObjectsOfType<iTweenPath>())
			if (string.Equals(path.pathName, requestedName, StringComparison.OrdinalIgnoreCase)) return path.nodes.ToArray();
		Debug.Log("iTweenPath: no path named " + requestedName);
		return null;
	}
}
