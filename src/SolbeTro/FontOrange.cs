using UnityEngine;

namespace SolbeTro
{
    /// <summary>
    /// 橙色字体
    /// </summary>
    public class FontOrange : FontBase
    {
    }
}
