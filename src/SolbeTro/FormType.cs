/*
 * Two form sizes: Small is 0 and the default, and Big is 1.
 */
using UnityEngine;

namespace SolbeTro
{
    public enum FormType
    {
        Small,
        Big,
    }
}
