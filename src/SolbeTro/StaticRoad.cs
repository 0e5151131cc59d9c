using UnityEngine;

namespace SolbeTro
{
    /// <summary>
    /// 静态路面
    /// </summary>
    public class StaticRoad : RoadBase
    {

    }
}
