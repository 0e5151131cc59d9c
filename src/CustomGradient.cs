/*
 * Recolours a UI graphic's vertices by height, from bottomColor at its lowest vertex to topColor
 * at its highest. It reads all the vertices, finds their vertical extent, then writes each vertex
 * back with its new colour.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

[AddComponentMenu("UI/Effects/Gradient")]
public class CustomGradient : BaseMeshEffect
{
    public Color32 topColor = Color.white;
    public Color32 bottomColor = Color.black;
    public override void ModifyMesh(VertexHelper vh)
    {

        if (!IsActive())
            return;

        int count = vh.currentVertCount;
        if (count == 0)
            return;

        // Vertices are copied out first because the extent must be known before any colour can be
        // set.
        List<UIVertex> verts = new List<UIVertex>();
        for (int i = 0; i < count; i++)
        {
            UIVertex vertex = new UIVertex();

            vh.PopulateUIVertex(ref vertex, i);
            verts.Add(vertex);
        }
        float bottomY = verts[0].position.y;
        float topY = verts[0].position.y;
        for (int i = 1; i < count; i++)
        {

            float y = verts[i].position.y;
            if (y > topY)
            {
                topY = y;
            }
            else if (y < bottomY)
            {
                bottomY = y;
            }
        }

        float uiHeight = topY - bottomY;
        for (int i = 0; i < count; i++)
        {
            UIVertex vertex = verts[i];
            // A vertex at y 20, in a span from 0 to 40, gets the colour half-way between the two.
            Color32 color =  Color32.Lerp(bottomColor, topColor, (vertex.position.y - bottomY) / uiHeight);
            vertex.color = color;
            vh.SetUIVertex(vertex, i);
        }
    }
}
