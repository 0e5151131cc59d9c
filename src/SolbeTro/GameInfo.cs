/*
 * Holds the state of one run as a singleton: speeds, gravity, pause and win flags, space flags,
 * star count, distance and the per-topic info objects. Init takes speeds from fixed defaults or,
 * in findGem and overLess modes, from the run scene config table, then builds the info objects.
 * StarCount, Distance and IsPause raise events on each assignment so UI and controllers can follow
 * them.
 */
using CustomET;
using UnityEngine;


namespace SolbeTro
{
    /// <summary>
    /// 游戏主要信息(游戏得分、游戏内玩家信息)
    /// </summary>
    public class GameInfo : MonoSingletonBase<GameInfo>
    {
        public MissionInfo MissionCheck;
        public AccountInfo AccountCheck;
        public PropInfo PropCheck;
        public RoleRTInfo RoleInfo;
        public CollectionInfo CollectionCheck;
        public PropertyAddInfo PropertyAdd;
        public DropItemInfo DropItemCheck;

        public float originGraity;
        public float curGraity;
        public float origRunSpeed;
        public float maxRunSpeed;
        public float dashSpeed;
        public float curRunSpeed;
        public float tmpRunSpeed;
        public bool isBossSpace;
        public bool isBossSpaceDisappear;
        public bool isBossSpaceRewardTime;

        public bool isEnlargeSpace;
        public bool isEnlargeSpaceDisappear;

        public bool IsWin = false;

    

        public event DataChangeHandle<int> StarCountChangeEvent;
        public delegate void DataChangeHandle<T>(T curNum);

        int _StarCount;

        float distance;
        public float distance1000;

        public int StarCount
        {
            get
            {
                return _StarCount;
            }
            set
            {
                _StarCount = value;
                if (StarCountChangeEvent != null) StarCountChangeEvent(_StarCount);
            }
        }

        public float Distance
        {
            get
            {
                return distance;
            }
            set
            {
                distance = value;
                if (DistanceChangeEvent != null) DistanceChangeEvent(value);
            }
        }
        public event DataChangeHandle<bool> IsPauseChangeEvent;
        public event DataChangeHandle<float> DistanceChangeEvent;
        float oriTimeScale;
        /// <summary>
        /// Starts true, and Init sets it to true again through the property.
        /// </summary>
        bool isPause = true;


        void OnDisable()
        {
            // Drops the star count and pause subscribers when the object is disabled.
            StarCountChangeEvent = null;
            IsPauseChangeEvent = null;
        }

        public override void Init()
        {
            originGraity = 8f;//跑步重力
            origRunSpeed = 200f;
            maxRunSpeed = 300f;
            dashSpeed = 360f;
            // Only these two modes read speeds from the config table; other modes keep 200, 300
            // and 360 for start, max and dash speed.
            if(GlobalVarMgr.CurFightType == FightType.findGem || GlobalVarMgr.CurFightType == FightType.overLess)
            {
                origRunSpeed = CsvDataBase<RunSceneConfigData>.Instance.GetOrigRunSpeed(GetRunSceneConfigDataId());
                maxRunSpeed = CsvDataBase<RunSceneConfigData>.Instance.GetMaxRunSpeed(GetRunSceneConfigDataId());
                dashSpeed = CsvDataBase<RunSceneConfigData>.Instance.GetDashSpeed(GetRunSceneConfigDataId());
                distance1000 = 0f;
            }
            
            IsPause = true;
            curRunSpeed = origRunSpeed;//奔跑速度
            tmpRunSpeed = curRunSpeed;
            curGraity = originGraity;
            // Order matters: MissionCheck exists before AccountCheck, whose CurCoin setter writes
            // to it, and PropertyAdd exists before RoleInfo, whose Init reads the HP bonus from
            // it.
            MissionCheck = new MissionInfo().Init();
            PropCheck = new PropInfo().Init();
            AccountCheck = new AccountInfo().Init();
            CollectionCheck = new CollectionInfo().Init();
            PropertyAdd = new PropertyAddInfo().Init();
            DropItemCheck = new DropItemInfo().Init();
            RoleInfo = new RoleRTInfo().Init();
        }

        public static string GetRunSceneConfigDataId()
        {
            if(GlobalVarMgr.CurFightType == FightType.findGem)
            {
                // Builds the id from the mode name and the stored gem type as an integer; for
                // example a stored type of 2 gives findGem2.
                return FightType.findGem.ToString() + CustomET.ExtensionTool.ToInt(Singleton<DBMgr>.Instance.GetGameInfo("FindGemType"));
            }
            else if (GlobalVarMgr.CurFightType == FightType.overLess)
            {
                return FightType.overLess.ToString();
            }
            // Other modes get an empty id; Init calls this only for findGem and overLess.
            return string.Empty;

        }

        public bool IsPause
        {
            get
            {
                return isPause;
            }
            set
            {
                isPause = value;
                // Raised on every assignment, even when the value does not change.
                if (IsPauseChangeEvent != null)
                {
                    IsPauseChangeEvent(isPause);
                }
            }
        }

    }
}
