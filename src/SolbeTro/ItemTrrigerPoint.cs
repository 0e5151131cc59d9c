/*
 * Base for trigger points, with empty enter and exit hooks for subclasses to override.
 */
using UnityEngine;

namespace SolbeTro
{
    public class ItemTrrigerPoint : MonoBehaviour
    {
        public virtual void TrrigerEnter()
        {
        }

        public virtual void TrrigerExit()
        {
        }
    }
}
