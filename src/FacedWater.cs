/*
 * Animates a mesh as a water surface. The first Update caches the mesh's original vertices. Every
 * frame after that, it rebuilds the vertex array from the cache by adding a travelling sine wave
 * and a Perlin noise offset to each y value, then recalculates normals.
 */
using UnityEngine;

public class FacedWater : MonoBehaviour {

    private Vector3[] baseHeight;
    public float scale = 0.1f;
    public float speed = 1.0f;
    public float noiseStrength = 1f;
    public float noiseWalk = 1f;

    void Update()
    {
        Mesh mesh = GetComponent<MeshFilter>().mesh;

        // The vertices are cached once so the offsets are always added to the undeformed
        // positions; reading the live mesh each frame would pile the wave height up frame after
        // frame.
        if (baseHeight == null)
            baseHeight = mesh.vertices;

        Vector3[] vertices = new Vector3[baseHeight.Length];
        for (int i = 0; i < vertices.Length; i++)
        {
            Vector3 vertex = baseHeight[i];
            vertex.y += Mathf.Sin(Time.time * speed + baseHeight[i].x + baseHeight[i].y + baseHeight[i].z) * scale;
            vertex.y += Mathf.PerlinNoise(baseHeight[i].x + noiseWalk, baseHeight[i].y + Mathf.Sin(Time.time * 0.1f)) * noiseStrength;
            vertices[i] = vertex;
        }
        mesh.vertices = vertices;
        mesh.RecalculateNormals();
    }
}
