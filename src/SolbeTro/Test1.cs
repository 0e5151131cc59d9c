/*
 * Runs once on Start. It normalises a fixed sample code the same way the exchange panel does and
 * checks it with ExchangeCodeTool. If the code exists and is unused, it appends it to the saved
 * ExchangeCodes string. It logs both check results.
 */
using UnityEngine;

namespace SolbeTro
{
    public class Test1 : MonoBehaviour {

        public Test1() { }

        void Start () {

            string code = "1vd5-6Rz-00Y-100Y";

            code = code.Replace("-", string.Empty);
            code = code.Replace(" ", string.Empty);
            code = code.ToLower();

            bool flag1 = ExchangeCodeTool.CheckExchangeCode(code);
            bool flag2 = ExchangeCodeTool.CheckPlayerHasGetOneTypeCode(code);

            // An invalid or already used code leaves the saved codes untouched.
            if(!flag1 || flag2)
            {

            }
            else
            {
                string oldV = DBMgr.Instance.GetGameInfo("ExchangeCodes");
                if(oldV == string.Empty)
                {
                    oldV = code;
                }
                else
                {
                    oldV = oldV + code;
                }
                DBMgr.Instance.SaveGameInfo("ExchangeCodes", oldV);
            }


            Debug.LogWarning(flag1 + " " + flag2);
        }
    }
}
