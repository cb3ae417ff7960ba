// Stands in for Sycoforge's Easy Decal: ProjectAt places a copy of the decal prefab on a surface.
using UnityEngine;

namespace ch.sycoforge.Decal
{
	public class EasyDecal : MonoBehaviour
	{
		// A copy of the prefab at the point, its up along the normal, turned by rotation degrees about it, under parent.
		public static EasyDecal ProjectAt(GameObject decalPrefab, GameObject parent, Vector3 position, Vector3 normal, float rotation)
		{
			GameObject decal = (GameObject)Instantiate(decalPrefab, position, Quaternion.FromToRotation(Vector3.up, normal) * Quaternion.Euler(0, rotation, 0));
			decal.transform.parent = parent.transform;
			return decal.GetComponent<EasyDecal>();
		}
	}
}
