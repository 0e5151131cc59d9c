using UnityEngine;

namespace SolbeTro
{
    //绿色字体
    public class FontGreen : FontBase
    {
    }
}
