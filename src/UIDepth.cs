/*
 * Sets an object's draw order from order: UI objects get an overriding Canvas, and other objects
 * have every child Renderer set. It runs once at Start and again whenever setOrder is called.
 */
using UnityEngine;

public class UIDepth : MonoBehaviour
{
    public int order;						//模块相对于父节点的排序, 

    public bool isUI = true;				//模块是否为UI

    void Start()
    {
        updateDepth();
    }

    void updateDepth()
    {
        if (isUI)		//UI 模块
        {
            Canvas canvas = GetComponent<Canvas>();
            if (canvas == null)
            {
                // A Canvas is added if missing; overrideSorting makes it sort by its own order
                // instead of its parent canvas.
                canvas = gameObject.AddComponent<Canvas>();
            }

            canvas.overrideSorting = true;
            canvas.sortingOrder=order;
        }
        else		// 3D模型
        {
            Renderer[] allChildern = GetComponentsInChildren<Renderer>();
            foreach (Renderer item in allChildern)
            {
                item.sortingOrder=order;
            }
        }
    }

    public void setOrder(int curOrder)
    {
        order = curOrder;
        updateDepth();
    }
}
