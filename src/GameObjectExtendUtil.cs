/*
 * Helpers for GameObject and Transform hierarchies: listing direct children, clearing them,
 * attaching a child, building a path, setting layers down a tree and finding a child by name.
 */
using UnityEngine;
using System.Text;

public static class GameObjectExtendUtil
{
    public const string DIR_SEP = "/";
    //获取gameobject下一层级的子元素
    public static GameObject[] GetChilds(this GameObject root)
    {
        int cit = root.transform.childCount;
        GameObject[] goCache = new GameObject[cit];
        for (int i = 0; i < cit; i++)
        {
            Transform t = root.transform.GetChild(i);
            goCache[i] = t.gameObject;
        }

        return goCache;
    }

    public static void RemoveAllChildren(this GameObject go)
    {
        // Runs from the last index down because DestroyImmediate detaches each child at once and
        // shifts the indices after it.
        for (int i = go.transform.childCount - 1; i >= 0; i--)
        {
            GameObject.DestroyImmediate(go.transform.GetChild(i).gameObject);
        }
    }

    public static GameObject AddChildToParent(this GameObject parent, GameObject child, string childName = null)
    {
        // Setting parent keeps the world rotation, so the old local rotation is saved and put
        // back. Scale and position are reset to the parent's.
        var orgUIRot = child.transform.localEulerAngles;

        child.transform.parent = parent.transform;
        child.transform.localScale = Vector3.one;
        child.transform.localPosition = Vector3.zero;
        child.transform.localEulerAngles = orgUIRot;
        if (childName != null)
        {
            child.name = childName;
        }
        child.layer = parent.layer;
        return child;
    }

    public static string GetFullPath(Transform tr)
    {
        StringBuilder sb = new StringBuilder();

        // Each name goes in front of those already built while walking up to the root, so Leaf
        // under Mid under Root gives /Root/Mid/Leaf.
        for (Transform t = tr; t != null; t = t.parent)
        {
            sb.Insert(0, t.name);
            sb.Insert(0, DIR_SEP);
        }

        return sb.ToString();
    }

    public static void SetLayerRecursive(this Transform tr, int layer)
    {
        if (tr == null)
        {
            return;
        }
        tr.gameObject.layer = layer;
        foreach (Transform child in tr)
        {
            child.SetLayerRecursive(layer);
        }
    }

    // 取得指定名称的Transform
    public static Transform FindChild(Transform parent, string childName)
    {
        // The search includes inactive objects and parent itself. The first match in depth-first
        // order wins, and null means none matched.
        Transform[] children = parent.GetComponentsInChildren<Transform>(true);
        for (int i = 0; i < children.Length; i++)
        {
            if (children[i].name == childName)
            {
                return children[i];
            }
        }
        return null;
    }
}
