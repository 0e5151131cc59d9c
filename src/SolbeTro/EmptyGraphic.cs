/*
 * Draws nothing, yet as a Graphic still takes raycasts over its rect, blocking clicks.
 */
using UnityEngine;
using UnityEngine.UI;
namespace SolbeTro
{
    /// 空白Graphic（相当与background） 用于拦截事件。
    public class EmptyGraphic : Graphic
    {
        protected override void OnPopulateMesh(VertexHelper vh)
        {
            vh.Clear();
        }
    }
}
