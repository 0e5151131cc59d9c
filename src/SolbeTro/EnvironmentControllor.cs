/*
 * Streams an endless row of terrain pieces from a spawn pool, joining new pieces onto the last
 * piece's end as the role nears it and despawning the oldest once the role is well past it. Each
 * piece needs direct children named StartPoint and EndPoint to chain pieces end to start. Init
 * must run before the first Check, with RoleController and CameraFollow already present, and the
 * row also follows the camera vertically with a lag.
 */
using System.Collections.Generic;
using UnityEngine;
using CustomET;

namespace SolbeTro
{
    //环境控制器
    public class EnvironmentControllor: MonoBehaviour
    {
        public static EnvironmentControllor Instance;
        public Transform[] envParts;

        PathologicalGames.SpawnPool pool;
        List<Transform> envList = new List<Transform>();
        int checkCount = 0;
        /// <summary>
        /// EndPoint children of the first and last pieces in envList, used as distance markers
        /// against the role's x.
        /// </summary>
        Transform frontTran, lastTran;
        bool isUpMove = false;
        Transform cameraTran;
        /// <summary>
        /// Vertical gap between camera and this object, captured in InitData and kept while
        /// following.
        /// </summary>
        float offset;
        //初始石块位置偏移
        public Vector3 BeginPointPos = new Vector3(-20f, -20f, 90f);

        Vector3 posTemp = Vector3.zero;

        void Awake()
        {
            Instance = this;
        }

        public void Show()
        {
            gameObject.SetActive(true);
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }

        public void Init()
        {
            pool = PathologicalGames.PoolManager.Pools["EnvironmentPool"];
            InitData();
        }



        void Update()
        {
            //控制速度，每10帧检查一次
            checkCount++;
            // The counter goes from 1 to 11 before resetting, so Check runs once every 11 frames
            // while the edge follow runs every frame.
            if (checkCount > 10)
            {
                checkCount = 0;
                Check();
            }
            CheckOutEdge();
        }
        //初始化场景
        void InitData()
        {
            for (int i = 0; i < 2; i++)
            {
                var part = GetRandomPart();
                part.parent = transform;
                envList.Add(part);
            }
            envList[0].localPosition = BeginPointPos;
            for(int i = 1; i < 2; i++)
            {
                var endPointTran = GetChildByName(envList[i - 1], "EndPoint");
                var startPointTran = GetChildByName(envList[i], "StartPoint");
                // Moves the whole piece by the gap between its origin and its StartPoint, so its
                // StartPoint lands on the previous piece's EndPoint.
                var offst = envList[i].position - startPointTran.position;
                startPointTran.position = endPointTran.position;
                envList[i].position = startPointTran.position + offst;
                startPointTran.position = endPointTran.position;
            }
            frontTran = GetChildByName(envList[0], "EndPoint");
            lastTran = GetChildByName(envList[1], "EndPoint");

            posTemp = transform.position;
            cameraTran = CameraFollow.instace.transform;
            offset = CameraFollow.instace.transform.position.y - transform.position.y;
        }
        //生成下一个场景物体
        void GenerateNext()
        {
            Transform part = GetRandomPart();
            part.parent = transform;
            envList.Add(part);
            var index = envList.Count - 1;

            var endPointTran = GetChildByName(envList[index - 1], "EndPoint");
            var startPointTran = GetChildByName(envList[index], "StartPoint");
            var offst = envList[index].position - startPointTran.position;
            startPointTran.position = endPointTran.position;
            envList[index].position = startPointTran.position + offst;
            startPointTran.position = endPointTran.position;

            lastTran = GetChildByName(envList[index], "EndPoint");
        }
        //回收最前边的场景物体
        void RecyclePre()
        {
            pool.Despawn(envList[0]);
            envList.RemoveAt(0);
            // Relies on another piece remaining after removal, which becomes the new oldest.
            frontTran = GetChildByName(envList[0], "EndPoint");
        }
        //检查信息
        void Check()
        {
            // Spawns ahead when less than 180 units along x remain between the role and the last
            // EndPoint; at most one piece per check.
            if (lastTran.position.x - RoleController.Instance.transform.position.x < 180f)
            {
                GenerateNext();
            }
            // Despawns the oldest piece once the role is more than 80 units past its EndPoint.
            if (RoleController.Instance.transform.position.x - frontTran.position.x > 80f)
            {
                RecyclePre();
            }
        }
        //检查位置
        void CheckOutEdge()
        {
            // Only moves while the camera-minus-row height is outside 25 to 35; for example a gap
            // of 40 lerps this object's y toward the camera y minus the gap stored at init,
            // keeping x and z.
            if ((CameraFollow.instace.transform.position.y - transform.position.y > 35f)
                || CameraFollow.instace.transform.position.y - transform.position.y < 25f)
            {
                posTemp.x = transform.position.x;
                posTemp.y = Mathf.Lerp(posTemp.y, cameraTran.position.y - offset, CameraFollow.instace.posFollowSpeed.y * Time.deltaTime);
                posTemp.z = transform.position.z;
                transform.position = posTemp;
            }
        }
        //随机获取一块地图
        Transform GetRandomPart()
        {
            var partCount = envParts.Length;
            var randomResult = 0;
            int evnType;
            if (GlobalVarMgr.CurFightType == FightType.common)
            {
                evnType = CustomET.ExtensionTool.ToInt(CsvDataBase<LevelRoadData>.Instance.GetEnvType(GlobalVarMgr.CurLevel));
            }else if (GlobalVarMgr.CurFightType == FightType.overLess)
            {
                evnType = CustomET.ExtensionTool.ToInt(CsvDataBase<LevelRoadData>.Instance.GetEnvType(10000));
            }
            else
            {
                evnType = CustomET.ExtensionTool.ToInt(CsvDataBase<LevelRoadData>.Instance.GetEnvType(20000));
            }
            // Type 0 picks envParts index 0, 1 or 2 and any other type 3 or 4, since the int Range
            // excludes its upper bound; envParts needs at least five entries.
            if (evnType == 0)
            {
                randomResult = UnityEngine.Random.Range(0, 3);
            }
            else
            {
                randomResult = UnityEngine.Random.Range(3, 5);
            }
            
            // Spawns by the prefab's name, so the pool must hold a prefab with that name.
            var part = pool.Spawn(envParts[randomResult].name);
            return part;
        }
        //通过名字获取子物体
        Transform GetChildByName(Transform trans, string name)
        {
            for (int i = 0; i < trans.childCount; i++)
            {
                if (trans.GetChild(i).name == name)
                {
                    return trans.GetChild(i);
                }
            }
            // Only direct children are searched; null comes back when none match.
            return null;
        }
    }
}
