/*
 * On Start, replaces every active child mesh with one merged mesh per material name. Each mesh is
 * baked with its world matrix and grouped by its renderer's shared material name, and its object
 * is destroyed. Then one new child per name, under a new "Combine" object, draws the merged
 * geometry with that material. Meshes whose different materials share a name all use the first
 * one.
 */
using UnityEngine;
using System.Collections.Generic;

public class CombineMeshes : MonoBehaviour
{
    void Start()
    {
        MeshFilter[] meshFilters = gameObject.GetComponentsInChildren<MeshFilter>();

        Dictionary<string, Material> materials = new Dictionary<string, Material>();
        Dictionary<string, List<CombineInstance>> finalCombine = new Dictionary<string, List<CombineInstance>>();

        for (int i = 0; i < meshFilters.Length; i++)
        {
            CombineInstance ci = new CombineInstance();
            ci.mesh = meshFilters[i].mesh;
            // World matrices work because the new objects start at the world origin with no
            // rotation or scale, and parenting keeps that world pose.
            ci.transform = meshFilters[i].transform.localToWorldMatrix;
            MeshRenderer mr = meshFilters[i].GetComponent<MeshRenderer>();
            Material mat = mr.sharedMaterial;
            if (!materials.ContainsKey(mat.name))
            {
                materials.Add(mat.name, mat);
            }
            if (finalCombine.ContainsKey(mat.name))
            {
                finalCombine[mat.name].Add(ci);
            }
            else
            {
                List<CombineInstance> list = new List<CombineInstance>();
                list.Add(ci);
                finalCombine[mat.name] = list;
            }
            // Destroy only takes effect at frame end, so the meshes gathered above stay usable
            // below.
            Destroy(meshFilters[i].gameObject);
        }
        GameObject root = new GameObject("Combine");
        root.transform.parent = transform;
        foreach (KeyValuePair<string, Material> item in materials)
        {
            GameObject go = new GameObject(item.Key);
            go.transform.parent = root.transform;
            MeshFilter mf = go.AddComponent<MeshFilter>();
            mf.mesh = new Mesh();
            mf.mesh.CombineMeshes(finalCombine[item.Key].ToArray(), true, true);
            MeshRenderer mr = go.AddComponent<MeshRenderer>();
            mr.sharedMaterial = item.Value;
            mr.castShadows = false;
            mr.receiveShadows = true;
        }
    }
}
