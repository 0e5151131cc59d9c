/*
 * Holds a section's parent, start position and collision distance.
 */
using UnityEngine;

namespace SolbeTro {
    public class SectionInfo : MonoBehaviour {
        public Transform Parent;
        public float SectionColDistance = 6f;
    
        public Vector3 Pos = Vector3.zero;
    }
}
