/*
 * Builds and caches meshes holding one zero-area triangle per cell of a width-by-height grid, in
 * chunks of at most 21666 triangles. GetMeshes returns the static cache when the dimensions match,
 * otherwise rebuilds it with one GetMesh call per chunk; Cleanup destroys the cache.
 */
using System;
using UnityEngine;

[Serializable]
public class Triangles : MonoBehaviour
{
	[NonSerialized]
	public static Mesh[] meshes;
	[NonSerialized]
	public static int currentTris;
	[NonSerialized]
	public static int currentWidth;
	public static bool HasMeshes()
	{
		// A missing array or any null or destroyed chunk counts as no meshes, which forces a
		// rebuild.
		if (null == meshes)
		{
			return false;
		}
		for (int index = 0; index < meshes.Length; index++)
		{
			if (null == meshes[index])
			{
				return false;
			}
		}
		return true;
	}
	public static void Cleanup()
	{
		if (null == meshes)
		{
			return;
		}
		for (int index = 0; index < meshes.Length; index++)
		{
			if (null != meshes[index])
			{
				UnityEngine.Object.DestroyImmediate(meshes[index]);
				meshes[index] = null;
			}
		}
		// With the array nulled, HasMeshes is false and the next GetMeshes rebuilds.
		meshes = null;
	}
	public static Mesh[] GetMeshes(int totalWidth, int totalHeight)
	{
		// Reused only for the same width and height, as the cell positions depend on both.
		if (HasMeshes() && currentTris == totalWidth * totalHeight && currentWidth == totalWidth)
		{
			return meshes;
		}
		// Three unshared vertices per triangle give 64998 vertices per chunk, under the 65535
		// limit of 16-bit indices.
		int trisPerMesh = 21666;
		int totalTris = totalWidth * totalHeight;
		currentTris = totalTris;
		currentWidth = totalWidth;
		// For example, 200 by 200 is 40000 triangles, which rounds up to 2 chunks.
		int meshCount = Mathf.CeilToInt(1f * totalTris / (1f * trisPerMesh));
		meshes = new Mesh[meshCount];
		int meshIndex = 0;
		for (int triOffset = 0; triOffset < totalTris; triOffset += trisPerMesh)
		{
			// Full chunks get 21666; the last gets the rest, here 18334.
			int triCount = Mathf.FloorToInt(Mathf.Clamp(totalTris - triOffset, 0, trisPerMesh));
			meshes[meshIndex] = GetMesh(triCount, triOffset, totalWidth, totalHeight);
			meshIndex++;
		}
		return meshes;
	}
	public static Mesh GetMesh(int triCount, int triOffset, int totalWidth, int totalHeight)
	{
		Mesh mesh = new Mesh();
		mesh.hideFlags = HideFlags.DontSaveInEditor;
		Vector3[] vertices = new Vector3[triCount * 3];
		Vector2[] uvs = new Vector2[triCount * 3];
		Vector2[] uvs2 = new Vector2[triCount * 3];
		int[] triangles = new int[triCount * 3];
		for (int tri = 0; tri < triCount; tri++)
		{
			int first = tri * 3;
			int cell = triOffset + tri;
			// Column and row, scaled to 0..1: cell 205 at width 200 is column 5, row 1, so x is
			// 0.025.
			float x = Mathf.Floor(cell % totalWidth) / totalWidth;
			float y = Mathf.Floor(cell / totalWidth) / totalHeight;
			// All three corners share this point in -1..1 and differ only in their uv corners.
			Vector3 position = new Vector3(x * 2f - 1f, y * 2f - 1f, 1f);
			vertices[first + 0] = position;
			vertices[first + 1] = position;
			vertices[first + 2] = position;
			uvs[first + 0] = new Vector2(0f, 0f);
			uvs[first + 1] = new Vector2(1f, 0f);
			uvs[first + 2] = new Vector2(0f, 1f);
			uvs2[first + 0] = new Vector2(x, y);
			uvs2[first + 1] = new Vector2(x, y);
			uvs2[first + 2] = new Vector2(x, y);
			triangles[first + 0] = first + 0;
			triangles[first + 1] = first + 1;
			triangles[first + 2] = first + 2;
		}
		mesh.vertices = vertices;
		mesh.triangles = triangles;
		mesh.uv = uvs;
		mesh.uv2 = uvs2;
		return mesh;
	}
}
