/*
 * Holds the run's score and coin totals and raises an event whenever either is assigned. Setting
 * CurCoin also copies the total into GameInfo's mission counters, so GameInfo.MissionCheck must
 * exist first; GameInfo.Init creates it before this object.
 */
namespace SolbeTro
{
    public class AccountInfo
    {
        public event AccountHandle<float> ScoreChangeEvnet;
        public event AccountHandle<int> CoinChangeEvnet;

        public delegate void AccountHandle<T>(T count);

        int _curScore;
        int _curCoin;

        int _pickUpScore = 0;
        int _killMonsScore = 0;

        /// <summary>
        /// Returns the same instance so it can be created and assigned in one expression.
        /// </summary>
        public AccountInfo Init()
        {
            return this;
        }

        //拾取金币的加分
        public int PickupScore
        {
            get
            {
                return _pickUpScore;
            }
            set
            {
                _pickUpScore = value;
            }
        }

        //击杀怪物的得分
        public int KillMonsScore
        {
            get
            {
                return _killMonsScore;
            }
            set
            {
                _killMonsScore = value;
            }
        }

        //当前分数
        public int CurScore
        {
            get
            {
                return _curScore;
            }
            set
            {
                // Raises ScoreChangeEvnet on every assignment, even when the value does not
                // change.
                _curScore = value;
                if (ScoreChangeEvnet != null) ScoreChangeEvnet(_curScore);
            }
        }

        //当前拥有金币数
        public int CurCoin
        {
            get
            {
                return _curCoin;
            }
            set
            {
                _curCoin = value;
                // Copies the new total, not the increment, into the coin mission counter, which
                // raises its own event before CoinChangeEvnet fires.
                MonoSingletonBase<GameInfo>.Instance.MissionCheck.CollectCoinCounts = value;
                if (CoinChangeEvnet != null) CoinChangeEvnet(_curCoin);
            }
        }
    }
}
