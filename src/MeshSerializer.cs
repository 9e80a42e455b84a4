using System.IO;
using UnityEngine;

/// <summary>
/// Reads the project's own mesh format (.model), all little-endian:
///   int32 vertex count, int32 index count,
///   each vertex as three float32 (x, y, z),
///   then the triangle indices as int32, three a triangle.
/// </summary>
public class MeshSerializer
{
    // A download with no bytes, such as a missing file, gives null.
    public static Mesh ReadMeshFromWWW(WWW download)
    {
        if (download.bytes == null || download.bytes.Length == 0) return null;
        BinaryReader reader = new BinaryReader(new MemoryStream(download.bytes));
        Vector3[] vertices = new Vector3[reader.ReadInt32()];
        int[] triangles = new int[reader.ReadInt32()];
        for (int i = 0; i < vertices.Length; i++)
        {
            vertices[i] = new Vector3(reader.ReadSingle(), reader.ReadSingle(), reader.ReadSingle());
        }
        for (int i = 0; i < triangles.Length; i++)
        {
            triangles[i] = reader.ReadInt32();
        }
        Mesh mesh = new Mesh();
        mesh.vertices = vertices;
        mesh.triangles = triangles;
        return mesh;
    }
}
