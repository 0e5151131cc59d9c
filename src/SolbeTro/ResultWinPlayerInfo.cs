/*
 * One leaderboard row: icon, score, display name and an is-me flag.
 */
namespace SolbeTro
{
    public class ResultWinPlayerInfo
    {
        public string icon = string.Empty;
        public int score = 0;
        public string name = string.Empty;
        public bool isMe = false;
    }
}
