using UnityEngine;

namespace SolbeTro
{
    //蓝色字体
    public class FontBlue : FontBase
    {
    }
}
