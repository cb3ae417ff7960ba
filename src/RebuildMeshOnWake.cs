using UnityEngine;

/*
 * Forces a mesh rebuild (from ProBuilder pb_Objects) on Awake().
 */
public class RebuildMeshOnWake : MonoBehaviour
{

    void Awake()
    {
        ReconstructMeshRecursive(transform);
    }

    /// Will rebuild the mesh for every mesh, child or descendant, that has a pb_Object component
    void ReconstructMeshRecursive(Transform t)
    {
        if(t.GetComponent<pb_Object>())
        {
            t.GetComponent<pb_Object>().Verify();
        }

        // Iterating a Transform yields only direct children; the recursion reaches deeper levels.
        foreach (Transform child in t)
        {
            ReconstructMeshRecursive(child);
        }
    }
}
