using UnityEngine;
using CC = CustomET.CommonTools;

namespace SolbeTro
{
    [ExecuteInEditMode]
    public class AddItemPool : MonoBehaviour
    {

    }
}
