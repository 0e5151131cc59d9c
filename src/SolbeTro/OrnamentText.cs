/*
 * Item holding a main text mesh and its shadow; Init only runs the ItemBase setup.
 */
using UnityEngine;
namespace SolbeTro
{
    public class OrnamentText : ItemBase
    {
        public TextMesh MainText;
        public TextMesh Shadow;

        public override void Init()
        {
            base.Init();
        }



    }
}
