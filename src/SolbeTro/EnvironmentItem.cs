/*
 * Defines the kinds of terrain tile as an enum inside an empty component.
 */
using UnityEngine;
using CustomET;

namespace SolbeTro
{
    public class EnvironmentItem : MonoBehaviour
    {
        //地块类型
        public enum EnvironmentType
        {
            Ice,  //冰
            Grass,   //草
        }

    }
}
