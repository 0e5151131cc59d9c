/*
 * Draws an editor gizmo in this object's local space: a vertical line from -8 to 8 and a sphere of
 * radius 0.5, coloured by Type.
 */
using UnityEngine;

namespace SolbeTro
{
    public class ObjSign : MonoBehaviour
    {
        public enum SignType
        {
            StartOrEndPostion, RoadSafeRebornPoint
        }

        public SignType Type;

        Color[] colors = { Color.green, Color.red, Color.blue, Color.gray };


        private void OnDrawGizmos()
        {
            // The enum value indexes the colour table, wrapped with modulo. StartOrEndPostion is
            // green and RoadSafeRebornPoint is red.
            Gizmos.color = colors[(int)Type % colors.Length];

            Gizmos.matrix = transform.localToWorldMatrix;

            Gizmos.DrawLine(new Vector3(0, -8, 0), new Vector3(0, 8, 0));
            Gizmos.DrawSphere(Vector3.zero, 0.5f);
        }
    }
}
