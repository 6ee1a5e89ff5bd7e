/*
 * Turns a mesh inside out at start: every normal is negated and every triangle's winding is
 * reversed, so faces render from the other side, e.g. a sphere seen from within. The MeshCollider
 * then receives the flipped mesh, so physics and raycasts match what is drawn.
 */
using UnityEngine;

[RequireComponent(typeof(MeshFilter))]

public class ReverseNormals : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        MeshFilter filter = GetComponent(typeof(MeshFilter)) as MeshFilter;
        if (filter != null)
        {
            // Reading mesh rather than sharedMesh gives this object its own mesh instance, so the
            // shared asset is left unchanged.
            Mesh mesh = filter.mesh;
            Vector3[] normals = mesh.normals;
            for (int i = 0; i < normals.Length; i++)
            {
                normals[i] = -normals[i];
            }
            mesh.normals = normals;

            for (int m = 0; m < mesh.subMeshCount; m++)
            {
                int[] triangles = mesh.GetTriangles(m);
                // Swapping the first two indices of each triple reverses its order, e.g. (0, 1, 2)
                // becomes (1, 0, 2), which swaps the front and back sides of the triangle.
                for (int i = 0; i < triangles.Length; i += 3)
                {
                    int temp = triangles[i + 0];
                    triangles[i + 0] = triangles[i + 1];
                    triangles[i + 1] = temp;
                }
                mesh.SetTriangles(triangles, m);
            }
        }
        // Requires a MeshCollider on this object as well.
        GetComponent<MeshCollider>().sharedMesh = filter.mesh;
    }
}
