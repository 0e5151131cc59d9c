/*
 * Extends the road base with an overridable animation hook whose own body does nothing.
 */
using DG.Tweening;
using UnityEngine;

namespace SolbeTro
{
    /// <summary>
    /// 动画路面,因为动画很难用动态方式制作，所以我们将用动态方式做出每个做动画的路面；
    /// </summary>
    public class AnimationRoad : RoadBase
    {

        public virtual void ShowAnimation()
        {

        }
    }
}
