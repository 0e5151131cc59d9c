/*
 * Exchange codes are activation keys issued by the operator, each for one award type. The list of
 * issued codes is the operator's and is not shipped with the game, so no code is found here.
 */
using System.Collections.Generic;

namespace SolbeTro
{
    public static class ExchangeCodeTool
    {
        /// <summary>The issued codes and their award types (the operator's list).</summary>
        private static readonly Dictionary<string, int> issuedCodes = new Dictionary<string, int>();

        public static bool CheckExchangeCode(string code)
        {
            return issuedCodes.ContainsKey(code);
        }

        /// <summary>Whether the player has redeemed this code already (GameInfo.ExchangeCodes, '|'-joined).</summary>
        public static bool CheckPlayerHasGetOneTypeCode(string code)
        {
            string redeemed = DBMgr.Instance.GetGameInfo("ExchangeCodes");
            return redeemed != string.Empty && new List<string>(redeemed.Split('|')).Contains(code);
        }

        /// <summary>The award type of an issued code (a key of the ExchangeCodeAward table).</summary>
        public static int GetAwardType(string code)
        {
            return issuedCodes[code];
        }
    }
}
