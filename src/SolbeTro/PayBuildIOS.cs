/*
 * Keeps product strings received one at a time in the public productInfo list. GetProductIdFromIOS
 * appends each value in arrival order and does not remove repeated values.
 */
using Sword;
using System.Collections.Generic;
using UnityEngine;

namespace SolbeTro
{
    public class PayBuildIOS : MonoSingletonBase<PayBuildIOS>
    {
        bool fristInit = false;
        static HashSet<string> productIdArray = new HashSet<string>();
        public List<string> productInfo = new List<string>();
        bool isRetryGetProduct = false;

        private void GetProductIdFromIOS(string s)
        {
            productInfo.Add(s);
        }

        public override void Init()
        {

        }

    }
}
