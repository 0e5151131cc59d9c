/*
 * An empty component that is also marked to run in edit mode.
 */
using UnityEngine;

namespace SolbeTro
{
    [ExecuteInEditMode]
    public class AddRoadPrefabToPool : MonoBehaviour
    {
    }
}
