/*
 * On start, merges every MeshFilter's mesh found on this object and its children into one new
 * mesh. The new mesh is attached through an added MeshFilter.
 */
using UnityEngine;

public class ChinarMergeMesh : MonoBehaviour
{
    void Start()
    {
        MergeMesh();
    }

    void MergeMesh()
    {
        MeshFilter[] meshFilters = GetComponentsInChildren<MeshFilter>();
        CombineInstance[] combine = new CombineInstance[meshFilters.Length];
        for (int i = 0; i < meshFilters.Length; i++)
        {
            combine[i].mesh = meshFilters[i].sharedMesh;
            // Each part is placed by its world matrix, so the combined vertices end up in world
            // coordinates.
            combine[i].transform = meshFilters[i].transform.localToWorldMatrix;
        }

        Mesh combined = new Mesh();
        combined.CombineMeshes(combine);
        gameObject.AddComponent<MeshFilter>().sharedMesh = combined;
    }
}
