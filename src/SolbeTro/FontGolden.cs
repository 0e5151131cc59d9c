using UnityEngine;

namespace SolbeTro
{
    //金色字体
    public class FontGolden : FontBase
    {
    }
}
