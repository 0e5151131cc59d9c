/*
 * Applies the extra field of an element of the level data to the item just spawned. A path prop
 * reads it as points "x*y*z" separated by '/': its start point, its end point, then the points of
 * its hanging path. Items without extra data keep their prefab's values.
 */
using System.Collections.Generic;
using UnityEngine;
using CustomET;

namespace SolbeTro
{
    public class ItemOtherInfo : MonoSingletonBase<ItemOtherInfo>
    {
        public void SetOtherInfoOfTrans(Transform item, string otherInfo)
        {
            PathProp pathProp = item.GetComponent<PathProp>();
            if (pathProp == null)
            {
                return;
            }
            List<Vector3> points = new List<Vector3>();
            if (!string.IsNullOrEmpty(otherInfo))
            {
                foreach (string point in otherInfo.Split('/'))
                {
                    float[] xyz = point.ToArray<float>('*');
                    points.Add(new Vector3(xyz[0], xyz[1], xyz[2]));
                }
            }
            if (points.Count >= 2)
            {
                pathProp.startPos = points[0];
                pathProp.endPos = points[1];
            }
            pathProp.hangPath = points.Count > 2 ? points.GetRange(2, points.Count - 2).ToArray() : new Vector3[0];
        }
    }
}
