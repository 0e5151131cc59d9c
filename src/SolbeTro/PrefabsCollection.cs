/*
 * Lookup, active in edit and play mode, that instantiates a copy of the first item or road prefab
 * whose name matches exactly, or returns null when none does.
 */
using UnityEngine;

namespace SolbeTro
{
    [ExecuteInEditMode]
    public class PrefabsCollection : MonoBehaviour
    {
        public bool refreshRoadPrefabs = false;
        public bool refreshItemPrefabs = false;

        public Transform[] itemPrefabs;
        public Transform[] roadprefabs;
        public Transform getItemTransformByName( string name )
        {
            for (int i = 0; i < itemPrefabs.Length; i++)
            {
                // An error on one entry is logged with its name and the search goes on to the next
                // entry.
                try
                {
                    if(itemPrefabs[i].name == name)
                    {
                        Transform thisObject = Instantiate(itemPrefabs[i]);
                        return thisObject;
                    }
                }
                catch 
                {
                    Debug.LogError("error in  " + itemPrefabs[i].name);
                }
            }

            return null;
        }

        public Transform getRoadTransformByName(string name)
        {
            // This loop has no try/catch, so an error here stops the search.
            for (int i = 0; i < roadprefabs.Length; i++)
            {
                if (roadprefabs[i].name == name)
                {
                    Transform thisObject = Instantiate(roadprefabs[i]);
                    return thisObject;
                }
            }

            return null;
        }
    }
}
