/*
 * Draws this object's BoxCollider as a wireframe gizmo in the chosen color, and draws nothing when
 * there is no BoxCollider.
 */
using UnityEngine;

namespace SolbeTro
{
    [ExecuteInEditMode]
    public class DrawBoxColliderLine : MonoBehaviour
    {
        public Color color = Color.green;
        void OnDrawGizmos()
        {
            Gizmos.color = color;
            BoxCollider box = transform.GetComponent<BoxCollider>();
            if (box != null)
            {
                // The local-to-world matrix draws the local center and size with the object's
                // position, rotation and scale.
                Gizmos.matrix = this.transform.localToWorldMatrix;
                Gizmos.DrawWireCube(box.center, box.size);
            }
        }
    }
}
