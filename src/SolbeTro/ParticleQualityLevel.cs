/*
 * Holds a per-object particle quality level, twelve by default.
 */
using UnityEngine;
namespace SolbeTro
{
    public class ParticleQualityLevel : MonoBehaviour
    {
        public int QualityLevel = 12;
    }
}
